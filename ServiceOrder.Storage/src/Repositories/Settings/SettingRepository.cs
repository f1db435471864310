/*
 * Finds a named setting for a company by matching the company id against the setting's StoreId
 * column.
 */
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Common;
using ServiceOrderCommon.Storage.Repositories.Settings.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.Settings
{
	public class SettingRepository : BaseOrderRepository<Setting>, ISettingRepository
	{
		public SettingRepository(OrderDbContext context) : base(context)
		{
		}

		public async Task<Setting> GetSettingsAsync(string name, int companyId)
		{
			// Returns null when no setting matches. If several share the name and store, the first
			// row the database returns is used.
			return await Source
				.Where(item => item.StoreId == companyId)
				.Where(item => item.Name == name)
				.FirstOrDefaultAsync();
		}
	}
}
