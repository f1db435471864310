/*
 * Reads a service group's name by its id through the base repository's Source.
 */
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;

namespace ServiceOrder.Storage.Repositories.ServiceCapabilities
{
    public class ServiceGroupRepository : BaseOrderRepository<ServiceGroup>, IServiceGroupRepository
	{
		public ServiceGroupRepository(OrderDbContext context) : base(context)
		{
		}

		public Task<string> GetServiceGroupNameAsync(int serviceGroupId)
		{
			// The query task is returned without awaiting it. An unknown id yields null, because
			// FirstOrDefaultAsync returns the default string.
			return Source
				.Where(item => item.Id == serviceGroupId)
				.Select(item => item.ServiceGroupName)
				.FirstOrDefaultAsync();
		}

	}
}
