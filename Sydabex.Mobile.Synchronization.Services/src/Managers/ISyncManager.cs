/*
 * Contract for running a full synchronization with progress reported through the Syncing event,
 * and for checking whether local changes remain unsynchronized.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Mobile.Synchronization.Services.Events;

namespace Sydabex.Mobile.Synchronization.Services.Managers
{
    public interface ISyncManager
    {
        int TotalSyncSteps { get; }
        event EventHandler<SyncEventArgs> Syncing;
        Task SyncAll(string token, int companyId, int employeeId, string domain, int[] clientCompanyIds, CancellationToken cancellationToken = default);
        Task<bool> IsUnsynchronizedChangesExistAsync();
    }
}
