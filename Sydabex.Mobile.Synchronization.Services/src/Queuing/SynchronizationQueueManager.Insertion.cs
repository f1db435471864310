using System;
using System.Threading.Tasks;
using Sydabex.Core.Entity;
using Sydabex.Core.Helpers;
using Sydabex.Mobile.Synchronization.Storage.Extensions;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using SynchronizationContext = Sydabex.Mobile.Synchronization.Storage.Persistance.Context.SynchronizationContext;

namespace Sydabex.Mobile.Synchronization.Services.Queuing
{
    internal partial class SynchronizationQueueManager
    {
        /// <summary>
        /// Writes one downloaded batch through the manager's own context, replacing the local rows
        /// with the same ids. On a partial synchronization attempt a failing batch is written
        /// again in halves, and a single entity that still fails is reported and skipped; on any
        /// other attempt the error ends the insertion.
        /// </summary>
        private async Task InsertSynchronizedEntitiesAsync(SynchronizingEntityContainer container,
            ISyncUnitOfWork unitOfWork, bool isFirstSyncAttempt)
        {
            var description = container.Description;
            try
            {
                await SaveEntitiesAsync(unitOfWork, description);
            }
            catch (Exception e) when (Settings.IsPartialSynchronizationAttempt)
            {
                // The failed rows stay tracked by the context, so it is replaced before retrying.
                RenewSynchronizationContext();

                var count = description.Entities.Length;
                if (count == 1)
                {
                    var errorEntityInfo = $"{description.SynchronizingEntityType.Name} {(description.Entities[0] as BaseEntity<int>)?.Id}";
                    LoggingUtils.LogError(e, errorEntityInfo);
                    _synchronizationUiNotifier.PushPartialSavingErrorMessage(errorEntityInfo);
                    return;
                }

                var half = count / 2;
                await InsertSynchronizedEntitiesAsync(
                    SynchronizingEntityContainer.CreateCopyWithHalfEntitiesEntityContainer(description, 0, half),
                    unitOfWork, isFirstSyncAttempt);
                await InsertSynchronizedEntitiesAsync(
                    SynchronizingEntityContainer.CreateCopyWithHalfEntitiesEntityContainer(description, half, count - half),
                    unitOfWork, isFirstSyncAttempt);
            }
        }

        private async Task SaveEntitiesAsync(ISyncUnitOfWork unitOfWork,
            SynchronizingEntityContainer.EntityDescription description)
        {
            var entityType = description.SynchronizingEntityType;
            var repository = unitOfWork.GetRepositorySource(_synchronizationContext, entityType);
            await repository.AddSynchronizedEntitiesToContextAsync(description.Entities, entityType.Name);
            await _synchronizationContext.SaveChangesAsync();

            // The context keeps every saved entity tracked; past the limit it is replaced so the
            // tracker does not grow for the whole synchronization.
            _entitiesCount += description.Entities.Length;
            if (_entitiesCount >= EntitiesCountLimit)
            {
                RenewSynchronizationContext();
            }
        }

        private void RenewSynchronizationContext()
        {
            _synchronizationContext.Dispose();
            _synchronizationContext = new SynchronizationContext(_sqLite);
            _entitiesCount = 0;
        }
    }
}
