/*
 * Handles eleven MediatR notification types about measurement tools, batches, forms and readings
 * by forwarding event fields to one or more injected services in a fixed sequence. The class keeps
 * no state beyond the service references set in the constructor, so each handler call is
 * independent. Several tool handlers share one pattern: reset tool ranges on points, remove
 * measurement tools left unassigned on the service order item, then call StartWorkAsync on that
 * item. Each call is awaited before the next begins, so an exception stops the remaining steps of
 * that handler.
 */
using MediatR;
using MeasurementCommon.Service.Communications.Events;
using MeasurementCommon.Service.Communications.Events.MeasurementTools;
using MeasurementCommon.Service.Communications.Events.Measurements;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Services.Orders.Interfaces;
using MeasurementCommon.Service.Services.Tools.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Extensions;

namespace MeasurementCommon.Service.Communications.Handlers.Measurements;

/// <summary>
/// Implements one Handle overload per notification interface, and MediatR routes each published
/// event to the overload whose parameter type matches it.
/// </summary>
internal sealed class MeasurementEventConsumer :
        INotificationHandler<MeasurementToolUpdatedEvent>,
        INotificationHandler<BatchDeletedEvent>,
        INotificationHandler<MeasurementFormCreatedEvent>,
        INotificationHandler<SpecificationPreSelectedEvent>,
        INotificationHandler<ToolsPreSelectedEvent>,
        INotificationHandler<PrimaryToolSelectedEvent>,
        INotificationHandler<PrimaryToolUnassignedEvent>,
        INotificationHandler<SecondaryToolUnassignedEvent>,
        INotificationHandler<ReferenceStandardsDeletedEvent>,
        INotificationHandler<UpsertedAuxiliaryMeasurementToolsEvent>,
        INotificationHandler<ReadingEntryEvent>
{
    #region[Private Constants]
    private readonly IServiceOrderNoteService _serviceOrderNoteService;
    private readonly IServiceOrderItemService _serviceOrderItemService;
    private readonly IMeasurementFieldService _measurementFieldService;
    private readonly IMeasurementToolService _measurementToolService;
    private readonly IEmployeeToolSelectionService _employeeToolSelectionService;
    private readonly IMeasurementPointService _measurementPointService;
    private readonly IMeasurementBatchService _measurementBatchService;
    #endregion

    #region[Constructor]
    /// <summary>
    /// The parameters list the tool service before the field service, the reverse of the field
    /// declarations. DI resolves parameters by type, so this order matters only when the class is
    /// constructed directly.
    /// </summary>
    public MeasurementEventConsumer(
        IServiceOrderNoteService serviceOrderNoteService,
        IServiceOrderItemService serviceOrderItemService,
        IMeasurementToolService measurementToolService,
        IMeasurementFieldService measurementFieldService,
        IEmployeeToolSelectionService employeeToolSelectionService,
        IMeasurementPointService measurementPointService,
        IMeasurementBatchService measurementBatchService)
    {
        _serviceOrderNoteService = serviceOrderNoteService;
        _serviceOrderItemService = serviceOrderItemService;
        _measurementFieldService = measurementFieldService;
        _measurementToolService = measurementToolService;
        _employeeToolSelectionService = employeeToolSelectionService;
        _measurementPointService = measurementPointService;
        _measurementBatchService = measurementBatchService;
    }
    #endregion

    /// <summary>
    /// Records the employee's tool selection only when the descriptor has a ToolId and the tool
    /// type is not Auxiliary. After that, it always asks the tool service to update auxiliary tools
    /// from the same descriptor. Example: a null ToolId skips the upsert and runs only the
    /// auxiliary update, while ToolId 5 with a Primary type runs both.
    /// </summary>
    public async Task Handle(MeasurementToolUpdatedEvent eventMessage, CancellationToken cancellationToken)
    {
        var descriptor = eventMessage.MeasurementToolUpdateDescriptor;

        if (descriptor.ToolId.HasValue && descriptor.MeasurementToolType is not MeasurementToolType.Auxiliary)
        {
            // GetValueOrDefault yields the real ToolId here because HasValue was checked above.
            // The descriptor's MeasurementToolId is carried into the selection.
            UpsertToolSelectionDescriptor updatedToolToSelection = new UpsertToolSelectionDescriptor(
                descriptor.ToolId.GetValueOrDefault(),
                descriptor.SessionToken,
                descriptor.RuleSelectionScope,
                descriptor.MeasurementToolType,
                descriptor.MeasurementToolId);

            await _employeeToolSelectionService.UpsertEmployeeToolSelectionAsync(updatedToolToSelection);
        }

        await _measurementToolService.UpdateAuxiliaryMeasurementToolsAsync(descriptor);
    }

    /// <summary>
    /// Copies the deletion notes into the item's service comments and also logs them as an order
    /// note. Only Verification batches get the verification note type, and every other batch type
    /// maps to the calibration note type.
    /// </summary>
    public async Task Handle(BatchDeletedEvent eventMessage, CancellationToken cancellationToken)
    {
        await _serviceOrderItemService.AppendServiceCommentsAsync(eventMessage.ServiceOrderItemId, eventMessage.Notes);

        await _serviceOrderNoteService.CreateNoteEntryAsync(
            eventMessage.OrderId,
            eventMessage.BatchType == MeasurementBatchType.Verification
                ? ServiceOrderNoteType.DeletedMeasurementBatchVerification
                : ServiceOrderNoteType.DeletedMeasurementBatchCalibration,
            eventMessage.Notes);
    }

    /// <summary>
    /// Makes the same single call as the SpecificationPreSelectedEvent handler, keyed by the
    /// event's service order item id and asset id.
    /// </summary>
    public async Task Handle(MeasurementFormCreatedEvent eventMessage, CancellationToken cancellationToken)
    {
        // Search for Asset Attribute Mapping and name "Default Value" by service order item id
        await _measurementFieldService.UpsertDefaultValueByUutAttributeAsync(eventMessage.ServiceOrderItemId, eventMessage.AssetId);
    }

    public async Task Handle(SpecificationPreSelectedEvent eventMessage, CancellationToken cancellationToken)
    {
        // Search for Asset Attribute Mapping and name "Default Value" by service order item id
        await _measurementFieldService.UpsertDefaultValueByUutAttributeAsync(eventMessage.ServiceOrderItemId, eventMessage.AssetId);
    }

    /// <summary>
    /// The field defaults are upserted from the given ToolId first. The range update then works
    /// from the event's preselected point-tool views, not from that single tool id.
    /// </summary>
    public async Task Handle(ToolsPreSelectedEvent eventMessage, CancellationToken cancellationToken)
    {
        // Search for Attribute Mapping and name "Default" by service order item id
        await _measurementFieldService.UpsertDefaultValueByToolAttributeAsync(eventMessage.ServiceOrderItemId, eventMessage.ToolId);

        // Sets the default ranges to the points that has no ranges yet on the given selection of tools
        await _measurementPointService.UpdateMeasurementPointToolRangeAsync(eventMessage.PreselectedPointToolViews);
    }

    /// <summary>
    /// Upserts field defaults for the newly selected tool, then removes unassigned tools. Unlike
    /// the unassign handlers, it neither resets point ranges nor calls StartWorkAsync.
    /// </summary>
    public async Task Handle(PrimaryToolSelectedEvent eventMessage, CancellationToken cancellationToken)
    {
        await _measurementFieldService.UpsertDefaultValueByToolAttributeAsync(eventMessage.ServiceOrderItemId, eventMessage.ToolId);
        await _measurementToolService.RemoveUnassignedMeasurementToolsByItemAsync(eventMessage.ServiceOrderItemId);
    }

    public async Task Handle(PrimaryToolUnassignedEvent eventMessage, CancellationToken cancellationToken)
    {
        // After removing the primary MeasurementTool - set default Point Tools to the points with Selected Range
        await _measurementPointService.ResetSelectedToolRangesByPointsAsync(eventMessage.MeasurementPointIds);
        // Unassigned tools are removed only after the point ranges are reset. StartWorkAsync runs
        // last, and the ReferenceStandardsDeletedEvent handler repeats this exact three-step
        // sequence.
        await _measurementToolService.RemoveUnassignedMeasurementToolsByItemAsync(eventMessage.ServiceOrderItemId);
        await _serviceOrderItemService.StartWorkAsync(eventMessage.ServiceOrderItemId);
    }

    public async Task Handle(ReferenceStandardsDeletedEvent eventMessage, CancellationToken cancellationToken)
    {
        // Set the primary and secondary tool to points with default ranges as null after removing.
        await _measurementPointService.ResetSelectedToolRangesByPointsAsync(eventMessage.MeasurementPointIds);
        await _measurementToolService.RemoveUnassignedMeasurementToolsByItemAsync(eventMessage.ServiceOrderItemId);
        await _serviceOrderItemService.StartWorkAsync(eventMessage.ServiceOrderItemId);
    }

    /// <summary>
    /// Leaves out the range reset that the primary-tool and reference-standard handlers perform, so
    /// point ranges are left as they are.
    /// </summary>
    public async Task Handle(SecondaryToolUnassignedEvent eventMessage, CancellationToken cancellationToken)
    {
        await _measurementToolService.RemoveUnassignedMeasurementToolsByItemAsync(eventMessage.ServiceOrderItemId);
        await _serviceOrderItemService.StartWorkAsync(eventMessage.ServiceOrderItemId);
    }

    public async Task Handle(UpsertedAuxiliaryMeasurementToolsEvent eventMessage, CancellationToken cancellationToken)
    {
        // Counterpart of the auxiliary-tool update in the MeasurementToolUpdatedEvent handler:
        // here the non-auxiliary tools are updated from the event's descriptor.
        await _measurementToolService.UpdateNotAuxiliaryMeasurementToolsAsync(eventMessage.ReferenceStandardDescriptorBase);
    }

    public async Task Handle(ReadingEntryEvent eventMessage, CancellationToken cancellationToken)
    {
        // A reading entry changes only the batch's entry date, looked up by MeasurementBatchId.
        await _measurementBatchService.UpdateEntryDateAsync(eventMessage.MeasurementBatchId);
    }
}
