using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Commons;
using Sydabex.Entities.Application;

namespace Sydabex.Data.Repositories.Commons
{
	internal class SyncSettingsRepository : Repository<SyncSettings>, ISyncSettingsRepository
	{
		public SyncSettingsRepository(DatabaseContext context) : base(context)
		{
		}

		/// <summary>
		/// Returns the per-table settings of the company for every employee. The row named
		/// "LastSyncOnUtc" is left out because it holds the sync timestamp, not a table setting.
		/// </summary>
		public async Task<List<SyncSettings>> GetCompanyTableSyncSettingsAsync(int companyId)
		{
			return await Source
				.Where(item => item.CompanyId == companyId && item.TableName != "LastSyncOnUtc")
				.ToListAsync();
		}

		/// <summary>
		/// Obtener última LastSyncOnUtc
		/// </summary>
		public async Task<DateTime?> GetLastSyncOnUtcAsync(int companyId, int employeeId)
		{
			// Null when no timestamp row exists for this company and employee, so callers must
			// treat null as "never synced".
			var result = await GetLastSyncSettingsAsync(companyId, employeeId);
			return result?.LastSyncOnUtc;
		}

		/// <summary>
		/// Obtener registro de configuración de sincronización
		/// </summary>
		private async Task<SyncSettings> GetLastSyncSettingsAsync(int companyId, int employeeId)
		{
			// Only one timestamp row per company and employee is expected. If there are several,
			// the first one the database returns is used, since no order is given.
			var lastSyncOnUtc = await Source
				.Where(item => item.TableName == "LastSyncOnUtc")
				.Where(item => item.CompanyId == companyId)
				.Where(item => item.EmployeeId == employeeId)
				.FirstOrDefaultAsync();

			// Debido a que los datos de los modelos almacenan las fechas sin su offset, se le coloca que la fecha es utc automaticamente.
			if (lastSyncOnUtc is not null)
			{
				// Dates come back from the database with Unspecified kind. Marking them Utc keeps
				// later conversions from shifting the value by the local offset. Only the kind
				// changes; the ticks stay the same.
				lastSyncOnUtc.LastSyncOnUtc = DateTime.SpecifyKind(lastSyncOnUtc.LastSyncOnUtc, DateTimeKind.Utc);
			}

			return lastSyncOnUtc;
		}

	}
}
