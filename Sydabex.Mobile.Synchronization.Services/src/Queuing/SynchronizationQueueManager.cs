/*
 * Producers push entity containers into an unbounded dataflow buffer, and one background loop
 * started by StartListener drains it, handling one container at a time inside a read-committed
 * transaction. A data container goes to the entity-insertion step, and a final container records
 * its table's last sync date and reports saving progress. Once StopListener completes the queue
 * and the loop has drained it, the loop stores the overall last sync time and disposes the
 * semaphore. Failures other than a TaskCanceledException complete the queue and go to the UI
 * notifier rather than faulting InsertionProcessTask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using Sydabex.Core.Entity;
using Sydabex.Core.Extensions;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Logging;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Events;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Context;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using SynchronizationContext = Sydabex.Mobile.Synchronization.Storage.Persistance.Context.SynchronizationContext;

namespace Sydabex.Mobile.Synchronization.Services.Queuing
{
    internal partial class SynchronizationQueueManager : ISynchronizationQueueManager, IDisposable
    {
        private readonly ISydabexContext _sydabexContext;
        private readonly ISyncUnitOfWork _unitOfWork;
        private readonly ISqLite _sqLite;
        private readonly ISynchronizationUiNotifier _synchronizationUiNotifier;
        /// <summary>
        /// Default DataflowBlockOptions leave the buffer unbounded, so PushAsync finishes as soon
        /// as the item is accepted, without waiting for the consumer.
        /// </summary>
        private readonly BufferBlock<SynchronizingEntityContainer> _queue;
        /// <summary>
        /// With a count of one it lets only one container be inserted at a time; the loop releases
        /// it after each container.
        /// </summary>
        private readonly SemaphoreSlim _semaphore;
        private int _entitiesCount;
        private const int EntitiesCountLimit = 750;
        private SynchronizationContext _synchronizationContext;

        protected Lazy<ILoggingUtils> LazyLoggingUtils { get; }
        protected ILoggingUtils LoggingUtils => LazyLoggingUtils.Value;
        public Task InsertionProcessTask { get; private set; }

        public SynchronizationQueueManager(ISydabexContext sydabexContext,
            ISyncUnitOfWork syncUnitOfWork,
            ISqLite sqLite,
            ISynchronizationUiNotifier synchronizationUiNotifier)
        {
            _sydabexContext = sydabexContext;
            _synchronizationUiNotifier = synchronizationUiNotifier;
            _unitOfWork = syncUnitOfWork;
            _sqLite = sqLite;
            _synchronizationContext = new SynchronizationContext(_sqLite);

            _queue = new BufferBlock<SynchronizingEntityContainer>(new DataflowBlockOptions());
            _semaphore = new SemaphoreSlim(1);

            // The logging utilities are resolved on first access of LoggingUtils, not at
            // construction.
            LazyLoggingUtils = new Lazy<ILoggingUtils>(DependencyResolver.Resolve<ILoggingUtils>);
        }

        public async Task PushAsync(SynchronizingEntityContainer entityContainer)
        {
            // Once the buffer has been completed, it declines new items and the false result is
            // discarded here.
            await _queue.SendAsync(entityContainer);
        }

        public void StartListener(DateTime startSyncOnUtc, bool isFirstSyncAttempt,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The consumer runs on the thread pool, and the task is kept so callers can await the
            // end of insertion.
            InsertionProcessTask = Task.Run(async () =>
            {
                try
                {
                    // A single resolver scope covers the whole drain loop.
                    using (DependencyResolver.BeginLifeTimeScope())
                    {
                        // OutputAvailableAsync returns false only after the queue is completed and
                        // empty, which ends the loop.
                        while (await _queue.OutputAvailableAsync(cancellationToken))
                        {
                            var container = await _queue.ReceiveAsync(cancellationToken);
                            try
                            {
                                // The finally below releases the semaphore after every container,
                                // whether or not its insertion succeeded.
                                await _semaphore.WaitAsync(cancellationToken);
                                await InsertDataAsync(_unitOfWork, container, isFirstSyncAttempt);
                            }
                            catch (Exception e)
                            {
                                // A final container has no Description, so the message falls back
                                // to its table name; the object cast lets a Type and a string
                                // share the ?? operator.
                                throw new Exception($"Insertion of {(object)container?.Description?.SynchronizingEntityType ?? container?.Settings?.TableName} failed", e);
                            }
                            finally
                            {
                                _semaphore.Release();
                            }
                        }
                    }
                    
                    // This is reached only after the queue has been completed and drained; a fresh
                    // scope resolves the sync service to store startSyncOnUtc for the current
                    // company and employee.
                    using (DependencyResolver.BeginLifeTimeScope())
                    {
                        var syncService = DependencyResolver.Resolve<ISyncService>();
                        await syncService.UpdateLastSyncOnUtcAsync(_sydabexContext.CompanyId, _sydabexContext.EmployeeId, startSyncOnUtc);         
                    }

                    _semaphore.Dispose();
                }
                catch (TaskCanceledException)
                {
                    // Cancellation bypasses the UI error path and surfaces through
                    // InsertionProcessTask.
                    throw;
                }
                catch (Exception e)
                {
                    // Completing the queue makes later pushes be declined; the error is shown to
                    // the user instead of being rethrown.
                    _queue.Complete();
                    _semaphore.Dispose();
                    _synchronizationUiNotifier.PushErrorMessage(e);
                }
            }, cancellationToken);
        }

        public void StopListener()
        {
            try
            {
                _semaphore.Release();
            }
            catch (ObjectDisposedException)
            {
                // The listener has already ended and disposed the semaphore.
            }
            // Completing lets the listener finish the containers already queued, after which
            // OutputAvailableAsync returns false and the final last-sync update runs.
            _queue.Complete();
        }

        private async Task InsertDataAsync(ISyncUnitOfWork unitOfWork, SynchronizingEntityContainer container,
            bool isFirstSyncAttempt)
        {
            // Empty containers are skipped before any transaction is opened.
            if (container == null || container.IsEmptyContainer())
            {
                return;
            }
            // Each container gets its own read-committed transaction, and this method commits it
            // only on the final-container path.
            using (var transaction = unitOfWork.BeginTransaction(System.Transactions.IsolationLevel.ReadCommitted))
            {
                using (DependencyResolver.BeginLifeTimeScope())
                {
                    // For example, CreateFinalDefaultEntityContainer("Orders", 5, 7, start, 3)
                    // stores start as the Orders table's last sync date for company 5 and employee
                    // 7, then reports progress for module 3 before committing.
                    if (container.IsLastEntityContainer)
                    {
                        var syncService = DependencyResolver.Resolve<ISyncService>();
                        await syncService.UpdateLastSyncDateAsync(
                            container.Settings.CompanyId,
                            container.Settings.EmployeeId,
                            container.Settings.TableName,
                            container.Settings.StartSyncDate
                        );

                        _synchronizationUiNotifier.PushSavingProgressMessage(container.Settings.SyncModuleOrder);
                        transaction.Commit();
                        return;
                    }

                    // support partial saving of entities in case of error
                    await InsertSynchronizedEntitiesAsync(container, unitOfWork, isFirstSyncAttempt);
                }
            }
        }

        /// <summary>
        /// The listener may already have disposed the semaphore when it finished or failed.
        /// </summary>
        public void Dispose()
        {
            _semaphore?.Dispose();
        }
    }

    /// <summary>
    /// A queue item is either a batch of one entity type, with Description set, or a table's final
    /// marker, with Settings set; each private constructor sets exactly one of the two.
    /// </summary>
    public class SynchronizingEntityContainer
    {
        public bool IsLastEntityContainer { get; }
        protected internal EntityDescription Description { get; }
        protected internal SynchronizingEntitySettings Settings { get; }

        private SynchronizingEntityContainer(EntityDescription description)
        {
            Description = description;
            IsLastEntityContainer = false;
        }

        private SynchronizingEntityContainer(SynchronizingEntitySettings settings)
        {
            Settings = settings;
            IsLastEntityContainer = true;
        }

        public static SynchronizingEntityContainer CreateDataContainer<TEntity>(
            IEnumerable<TEntity> entities) where TEntity : BaseEntity
        {
            // EntityDescription copies the sequence into an array, so later additions to the
            // source do not change the batch.
            var description = new EntityDescription(typeof(TEntity), entities);
            return new SynchronizingEntityContainer(description);
        }

        public static SynchronizingEntityContainer CreateFinalDefaultEntityContainer(
            string tableName, int companyId, int employeeId,
            DateTime startSyncDate, int syncModuleOrdinalNumber)
        {
            var syncSettings = new SynchronizingEntitySettings(tableName, companyId, employeeId, startSyncDate, syncModuleOrdinalNumber);

            return new SynchronizingEntityContainer(syncSettings);
        }

        /// <summary>
        /// Example: with startIndex 40 and length 10, the new container keeps the entities at
        /// positions 40 to 49. Slicing replaces the array on a new EntityDescription, so the
        /// description passed in keeps its full array.
        /// </summary>
        public static SynchronizingEntityContainer CreateCopyWithHalfEntitiesEntityContainer(
            EntityDescription description,
            int startIndex,
            int length)
        {
            var container = new SynchronizingEntityContainer(new EntityDescription(description.SynchronizingEntityType, description.Entities));
            container.Description.Entities = container.Description.Entities.SubArray(startIndex, length);
            return container;
        }

        public bool IsEmptyContainer()
        {
            // A final container is never empty, even though its Description is null.
            return Description == null && !IsLastEntityContainer;
        }

        public sealed class EntityDescription
        {
            /// <summary>
            /// Accepting IEnumerable&lt;object&gt; lets a sequence of any reference entity type be
            /// passed through covariance.
            /// </summary>
            public EntityDescription(Type synchronizingEntityType, IEnumerable<object> entities)
            {
                SynchronizingEntityType = synchronizingEntityType;
                Entities = entities.ToArray();
            }

            public Type SynchronizingEntityType { get; }
            /// <summary>
            /// The setter lets a sliced copy replace its array.
            /// </summary>
            public object[] Entities { get; set; }
        }

        /// <summary>
        /// Only final containers carry settings.
        /// </summary>
        protected internal sealed class SynchronizingEntitySettings
        {
            public SynchronizingEntitySettings(string tableName, int companyId, int employeeId, DateTime startSyncDate, int syncModuleOrder)
            {
                TableName = tableName;
                CompanyId = companyId;
                EmployeeId = employeeId;
                StartSyncDate = startSyncDate;
                SyncModuleOrder = syncModuleOrder;
            }

            public string TableName { get; }
            public int CompanyId { get; }
            public int EmployeeId { get; }
            public DateTime StartSyncDate { get; }
            public int SyncModuleOrder { get; }
        }
    }
}
