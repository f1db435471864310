/*
 * Contract for a disposable queue that accepts synchronizing entity containers while a listener
 * runs; InsertionProcessTask exposes the insertion work as a task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Queuing
{
    public interface ISynchronizationQueueManager : IDisposable
    {
        Task InsertionProcessTask { get; }
        void StartListener(DateTime startSyncOnUtc, bool isFirstSyncAttempt, CancellationToken cancellationToken = default);
        void StopListener();
        Task PushAsync(SynchronizingEntityContainer container);
    }
}
