/*
 * Runs six update and post calls through the data request services in a fixed order: service order
 * forms, measurement forms, service agreement items, the employee, asset vendors, and finally
 * ready orders. Every call gets the descriptor's Token and Domain. The form, agreement item and
 * asset vendor updates also receive RealStartSyncDate. Each call is awaited before the next
 * begins, so an exception stops the remaining steps.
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

    internal sealed class SyncModifiedModule : BaseSyncModule, ISyncModule
    {
        private readonly IMeasurementService _measurementService;
        private readonly IOrderService _orderService;
        private readonly ICompanyService _companyService;
        private readonly IAssetService _assetService;
        private readonly IServiceAgreementService _serviceAgreementService;

        public SyncModifiedModule(ISyncUnitOfWork uow,
                                  IOrderService orderService,
                                  ICompanyService companyService,
                                  IMeasurementService measurementService,
                                  IServiceAgreementService serviceAgreementService,
                                  IAssetService assetService,
                                  ISynchronizationQueueManager syncService)
            : base(uow, syncService)
        {
            _measurementService = measurementService;
            _orderService = orderService;
            _companyService = companyService;
            _assetService = assetService;
            _serviceAgreementService = serviceAgreementService;
        }

        /// <summary>
        /// onSyncing must not be null; it receives one message before each of the six steps.
        /// </summary>
        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default)
        {
            onSyncing.Invoke("Updating ServiceOrderForms...");
            await _orderService.UpdateOrderFormsAsync(descriptor.Token, descriptor.Domain, descriptor.RealStartSyncDate, cancellationToken);

            onSyncing.Invoke("Updating MeasurementForms...");
            await _measurementService.UpdateMeasurementFormsAsync(descriptor.Token, descriptor.Domain, descriptor.RealStartSyncDate, cancellationToken);

            onSyncing.Invoke("Updating Service Agreement Items...");
            await _serviceAgreementService.UpdateServiceAgreementItemsAsync(descriptor.Token, descriptor.Domain, descriptor.RealStartSyncDate, cancellationToken);

            onSyncing.Invoke("Updating Employee...");
            // The employee update is the only update call here that takes no RealStartSyncDate.
            await _companyService.UpdateEmployeeAsync(descriptor.Token, descriptor.Domain, cancellationToken);

            onSyncing.Invoke("Updating Asset Vendor...");
            await _assetService.UpdateAssetVendorAsync(descriptor.Token, descriptor.Domain, descriptor.RealStartSyncDate, cancellationToken);

            onSyncing.Invoke("Send Ready Orders");
            // Ready orders are posted last, after the order forms and every other update have
            // finished.
            await _orderService.PostReadyOrdersAsync(descriptor.Token, descriptor.Domain, cancellationToken); 
        }
    }
}
