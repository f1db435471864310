/*
 * Sends two data reservation updates to the server, service order forms first and measurement
 * forms second. Both go through IDataReservationService with the descriptor's Token, Domain,
 * StartSyncDate and EmployeeId. This module does not call ExecuteAsync; the unit of work and queue
 * manager only go to the base constructor.
 */
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;

using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    internal sealed class DataReservationModule : BaseSyncModule, ISyncModule
    {
        private readonly IDataReservationService _dataReservationService;

        public DataReservationModule(ISyncUnitOfWork uow,
            IDataReservationService dataReservationService, ISynchronizationQueueManager syncService) : base(uow, syncService)
        {
            _dataReservationService = dataReservationService;
        }


        /// <summary>
        /// onSyncing must be non-null. The measurement form update starts only after the service
        /// order update completes, so an exception in the first skips the second.
        /// </summary>
        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default)
        {
            onSyncing("Send ServiceOrderForm DataReservation to server...");
            await _dataReservationService.UpdateServiceOrderDataReservationAsync(descriptor.Token, descriptor.Domain, descriptor.StartSyncDate, descriptor.EmployeeId, cancellationToken);

            onSyncing("Send MeasurementForm DataReservation to server...");
            await _dataReservationService.UpdateMeasurementFormDataReservationAsync(descriptor.Token, descriptor.Domain, descriptor.StartSyncDate, descriptor.EmployeeId, cancellationToken);
        }
    }
}
