/*
 * Sends locally created records to the server in four groups: addresses, then assets, then orders,
 * then measurements. Sync awaits each group before starting the next, and each group awaits its
 * calls in a fixed sequence, so only one send runs at a time. Before every call a progress text
 * goes to the onSyncing callback. The descriptor and cancellation token pass unchanged to the
 * injected service that does the sending. The unit of work and queue manager are only handed to
 * BaseSyncModule, and no method in this class uses them.
 */
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using System;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
  internal sealed class SyncNewModule : BaseSyncModule, ISyncModule
  {
    /// <summary>
    /// Each service does the network work for its group, and this module only fixes the order of
    /// calls and the progress text.
    /// </summary>
    private readonly ISyncMeasurementService _measurementService;
    private readonly ISyncOrderService _orderService;
    private readonly ISyncAssetService _assetService;
    private readonly ISyncCompanyService _companyService;

    /// <summary>
    /// Initializes a new instance of a <see cref="SyncNewModule"/>.
    /// </summary>
    /// <param name="uow">UnitOfWork.</param>
    /// <param name="syncService">SyncService.</param>
    public SyncNewModule(ISyncUnitOfWork uow, ISyncOrderService orderService, ISyncAssetService assetService, ISyncCompanyService companyService, ISyncMeasurementService measurementService, ISynchronizationQueueManager syncService) : base(uow, syncService)
    {
      // The parameter named syncService is the queue manager. The base class keeps it and uow, so
      // only these four services are stored here.
      _assetService = assetService;
      _companyService = companyService;
      _measurementService = measurementService;
      _orderService = orderService;
    }
    /// <summary>
    /// An exception or cancellation from any step ends the run at that point. Steps that already
    /// finished stay sent, and nothing here undoes them.
    /// </summary>
    public async System.Threading.Tasks.Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, System.Threading.CancellationToken cancellationToken = default)
    {
      await SendCompaniesAsync(descriptor, onSyncing, cancellationToken);

      await SendAssetsAsync(descriptor, onSyncing, cancellationToken);

      await SendOrdersAsync(descriptor, onSyncing, cancellationToken);

      await SendMeasurementsAsync(descriptor, onSyncing, cancellationToken);
    }

    private async System.Threading.Tasks.Task SendCompaniesAsync(SyncModuleDescriptor descriptor, Action<string> onSyncing, System.Threading.CancellationToken cancellationToken = default)
    {
      // onSyncing must be non-null, because calling Invoke on a null delegate throws
      // NullReferenceException before the first request.
      onSyncing.Invoke("Inserting Addresses...");
      await _companyService.SendAddressesAsync(descriptor, cancellationToken);
    }

    private async System.Threading.Tasks.Task SendAssetsAsync(SyncModuleDescriptor descriptor, Action<string> onSyncing, System.Threading.CancellationToken cancellationToken = default)
    {
      // Each message is raised before its call, so the text names the step in progress rather than
      // one that has finished.
      onSyncing.Invoke("Inserting Assets...");
      await _assetService.SendAssetsAsync(descriptor, cancellationToken);

      // Asset service records, vendors and system components follow the assets themselves, in this
      // order.
      onSyncing.Invoke("Inserting AssetServiceRecords...");
      await _assetService.SendAssetServiceRecordsAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting AssetVendors...");
      await _assetService.SendAssetVendorsAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting AssetSystemComponents...");
      await _assetService.SendAssetsSystemComponentAsync(descriptor, cancellationToken);
    }

    private async System.Threading.Tasks.Task SendOrdersAsync(SyncModuleDescriptor descriptor, Action<string> onSyncing, System.Threading.CancellationToken cancellationToken = default)
    {
      // Contracts go first, then orders, then order notes and tasks, then items and the parts,
      // tasks, fields and status history under items.
      onSyncing.Invoke("Inserting ServiceContracts...");
      await _orderService.SendNewContractsAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting ServiceOrders...");
      await _orderService.SendNewOrdersAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting ServiceOrderNotes...");
      await _orderService.SendNewOrderNotesAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting ServiceOrderTasks...");
      await _orderService.SendNewOrderTasksAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting ServiceOrderItems...");
      await _orderService.SendNewOrderItemsAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting ServiceOrderItemParts...");
      await _orderService.SendNewItemPartsAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting ServiceOrderItemTasks...");
      await _orderService.SendNewItemTasksAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting ServiceOrderItemField...");
      await _orderService.SendNewOrderItemFieldAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting ServiceOrderItemStatusHistory...");
      await _orderService.SendNewOrderItemStatusHistoryAsync(descriptor, cancellationToken);
    }

    private async System.Threading.Tasks.Task SendMeasurementsAsync(SyncModuleDescriptor descriptor, Action<string> onSyncing, System.Threading.CancellationToken cancellationToken = default)
    {
      // Measurement batches start the eleven measurement steps, and Measurements themselves are
      // sent last.
      onSyncing.Invoke("Inserting MeasurementBatches...");
      await _measurementService.SendNewMeasurementBatchesAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting MeasurementSets...");
      await _measurementService.SendNewMeasurementSetsAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting MeasurementFields...");
      await _measurementService.SendNewMeasurementFieldsAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting MeasurementTools...");
      await _measurementService.SendNewMeasurementToolsAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting MeasurementPoints...");
      await _measurementService.SendNewMeasurementPointAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting MeasurementPointToolRanges...");
      await _measurementService.SendNewMeasurementPointToolRangesAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting MeasurementPointTolerances...");
      await _measurementService.SendNewMeasurementPointToleranceAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting MeasurementConditions...");
      await _measurementService.SendNewMeasurementConditionsAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting MeasurementConditionFactors...");
      await _measurementService.SendNewMeasurementConditionFactorsAsync(descriptor, cancellationToken);

      onSyncing.Invoke("Inserting EmployeeToolSelections...");
      await _measurementService.SendNewEmployeeToolSelectionsAsync(descriptor, cancellationToken);

      // This is the final send of the whole Sync run, and when it returns every group has
      // completed.
      onSyncing.Invoke("Inserting Measurements...");
      await _measurementService.SendNewMeasurementsAsync(descriptor, cancellationToken);
    }
  }
}
