/*
 * Declares two update calls keyed by company and employee ids. One also takes a table name, and
 * both take a lastSyncOnUtc date and no CancellationToken.
 */
using System;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces
{
    public interface ISyncService
    {
        Task UpdateLastSyncDateAsync(int companyId, int employeeId, string tableName, DateTime lastSyncOnUtc);
        Task UpdateLastSyncOnUtcAsync(int companyId, int employeeId, DateTime lastSyncOnUtc);
    }
}
