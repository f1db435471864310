/*
 * Finishes a sync run by reporting progress and then asking the data reservation service to delete
 * the reservation.
 */
namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    using Base;
    using Services.DataRequest.Interfaces;
    using Storage.Persistance.Uow;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Descriptors;
    using Queuing;

    internal sealed class SyncFinalModule : BaseSyncModule, ISyncModule
    {
        private readonly IDataReservationService _dataReservationService;

        public SyncFinalModule(ISyncUnitOfWork uow,
                               IDataReservationService dataReservationService,
                               ISynchronizationQueueManager syncService)
            : base(uow, syncService)
        {
            _dataReservationService = dataReservationService;
        }

        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default)
        {
            onSyncing.Invoke("Deleting data reservation...");
            // The reservation is identified by the descriptor's RealStartSyncDate and EmployeeId
            // together with its Token and Domain; the inherited unit of work and queue manager are
            // not used here.
            await _dataReservationService.DeleteDataReservationAsync(descriptor.Token, descriptor.Domain, descriptor.RealStartSyncDate, descriptor.EmployeeId, cancellationToken);
        }
    }
}
