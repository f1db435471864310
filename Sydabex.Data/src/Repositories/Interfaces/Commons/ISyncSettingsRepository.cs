/*
 * Declares sync settings data access: the settings list for one company, and a nullable UTC
 * last-sync time for a company and employee pair.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Application;

namespace Sydabex.Data.Repositories.Interfaces.Commons
{
    public interface ISyncSettingsRepository : IRepository<SyncSettings>
    {
        Task<List<SyncSettings>> GetCompanyTableSyncSettingsAsync(int companyId);

        Task<DateTime?> GetLastSyncOnUtcAsync(int companyId, int employeeId);
    }
}
