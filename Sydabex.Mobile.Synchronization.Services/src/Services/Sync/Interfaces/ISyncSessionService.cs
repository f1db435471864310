/*
 * Declares the asynchronous operations on an employee's sync sessions: fetching a session view,
 * updating session status, and starting and stopping a session, each identified by employee id and
 * token.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Synchronization.Storage.Views;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces
{
    public interface ISyncSessionService
    {
        Task<SyncSessionView> GetSyncSessionsCountAsync(int employeeId, string token);
        Task UpdateSessionsStatusAsync(DateTime sessionId, int employeeId, string token, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Sessions are keyed by a DateTime value, not a numeric id.
        /// </summary>
        Task StartSyncSessionAsync(DateTime sessionId, int employeeId, string token, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Only this method takes a SyncSessionStatus, so the caller decides which status the
        /// session ends with.
        /// </summary>
        Task StopSyncSessionAsync(DateTime sessionId, int employeeId, SyncSessionStatus status, string token, CancellationToken cancellationToken = default(CancellationToken));
    }
}
