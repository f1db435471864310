/*
 * Routes eight measurement events to the services that update dependent data. Batch deletion notes
 * go to the item's comments. Form creation and specification preselection set field defaults from
 * UUT attributes, and tool preselection sets them from tool attributes. Tool updates go to
 * employee tool selection and the auxiliary tools. Tool unassignment and reference-standard
 * deletion reset ranges, remove tools and restart the item's work. Each handler awaits its calls
 * one after another, so a later step starts only once the earlier one has finished. The class
 * holds no state beyond its injected services.
 */
using Sydabex.Core.Events;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Services.Tools.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using Sydabex.Services.Events.Measurments;
using System.Threading.Tasks;
using MeasurementCommon.Service.Descriptors;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Services.Events.Consumers.Measurments
{
    internal sealed class MeasurementEventConsumer : 
        IAsyncConsumer<BatchDeletedEvent>,
        IAsyncConsumer<MeasurementFormCreatedEvent>,
        IAsyncConsumer<SpecificationPreSelectedEvent>,
        IAsyncConsumer<MeasurementToolUpdatedEvent>,
        IAsyncConsumer<PrimaryToolUnassignedEvent>,
        IAsyncConsumer<ReferenceStandardsDeletedEvent>,
        IAsyncConsumer<SecondaryToolUnassignedEvent>,
        IAsyncConsumer<ToolsPreSelectedEvent>
    {
        private readonly IEmployeeToolSelectionService _employeeToolSelectionService;
        private readonly IServiceOrderItemService _serviceOrderItemService;
        private readonly IMeasurementFieldService _measurementFieldService;
        private readonly IMeasurementPointService _measurementPointService;
        private readonly IMeasurementToolService _measurementToolService;

        public MeasurementEventConsumer(
            IServiceOrderItemService serviceOrderItemService,
            IMeasurementFieldService measurementFieldService,
            IEmployeeToolSelectionService employeeToolSelectionService,
            IMeasurementPointService measurementPointService,
            IMeasurementToolService measurementToolService)
        {
            _serviceOrderItemService = serviceOrderItemService;
            _employeeToolSelectionService = employeeToolSelectionService;
            _measurementFieldService = measurementFieldService;
            _measurementPointService = measurementPointService;
            _measurementToolService = measurementToolService;
        }

        /// <summary>
        /// Appends the batch's notes to the service comments of the item it belonged to.
        /// </summary>
        public async Task HandleEventAsync(BatchDeletedEvent eventMessage)
        {
            await _serviceOrderItemService.AppendServiceCommentsAsync(eventMessage.ServiceOrderItemId, eventMessage.Notes);
        }

        /// <summary>
        /// Form creation and specification preselection share one action, filling the item's field
        /// defaults from the asset's UUT attributes.
        /// </summary>
        public async Task HandleEventAsync(MeasurementFormCreatedEvent eventMessage)
        {
            await _measurementFieldService.UpsertDefaultValueByUutAttributeAsync(eventMessage.ServiceOrderItemId, eventMessage.AssetId);
        }

        public async Task HandleEventAsync(SpecificationPreSelectedEvent eventMessage)
        {
            await _measurementFieldService.UpsertDefaultValueByUutAttributeAsync(eventMessage.ServiceOrderItemId, eventMessage.AssetId);
        }

        public async Task HandleEventAsync(MeasurementToolUpdatedEvent eventMessage)
        {
            var descriptor = eventMessage.MeasurementToolUpdateDescriptor;
            // Tool selection is saved only when a tool id is present and the tool is not an
            // auxiliary one; a null ToolId or an AUX_TOOL type skips straight to the auxiliary
            // update.
            if (descriptor.ToolId.HasValue && descriptor.MeasurementToolType != MeasurementToolType.AUX_TOOL)
            {
                // GetValueOrDefault returns the actual tool id here, because HasValue was checked
                // just above.
                var toolSelectionDescriptor = new UpsertToolSelectionDescriptor(
                    descriptor.ToolId.GetValueOrDefault(),
                    descriptor.SessionToken,
                    descriptor.RuleSelectionScope,
                    descriptor.MeasurementToolType,
                    descriptor.MeasurementToolId);
                await _employeeToolSelectionService.UpsertEmployeeToolSelectionAsync(toolSelectionDescriptor);
            }
            // Runs for every tool update, including auxiliary tools and updates that carry no
            // ToolId.
            await _measurementToolService.UpdateAuxiliaryMeasurementToolsAsync(descriptor);
        }

        public async Task HandleEventAsync(PrimaryToolUnassignedEvent eventMessage)
        {
            // Three steps in order: reset the selected ranges of the affected points, remove the
            // item's unassigned tools, then call StartWorkAsync for the item.
            await _measurementPointService.ResetSelectedToolRangesByPointsAsync(eventMessage.MeasurementPointIds);
            await _measurementToolService.RemoveUnassignedMeasurementToolsByItemAsync(eventMessage.ServiceOrderItemId);
            await _serviceOrderItemService.StartWorkAsync(eventMessage.ServiceOrderItemId);
        }

        public async Task HandleEventAsync(SecondaryToolUnassignedEvent eventMessage)
        {
            // Unlike primary unassignment, no point ranges are reset here; it only removes tools
            // and restarts work.
            await _measurementToolService.RemoveUnassignedMeasurementToolsByItemAsync(eventMessage.ServiceOrderItemId);
            await _serviceOrderItemService.StartWorkAsync(eventMessage.ServiceOrderItemId);
        }

        public async Task HandleEventAsync(ReferenceStandardsDeletedEvent eventMessage)
        {
            // Same three-step sequence as primary tool unassignment, driven by the deleted
            // standards' point ids.
            await _measurementPointService.ResetSelectedToolRangesByPointsAsync(eventMessage.MeasurementPointIds);
            await _measurementToolService.RemoveUnassignedMeasurementToolsByItemAsync(eventMessage.ServiceOrderItemId);
            await _serviceOrderItemService.StartWorkAsync(eventMessage.ServiceOrderItemId);
        }

        public async Task HandleEventAsync(ToolsPreSelectedEvent eventMessage)
        {
            // Fills the item's field defaults from the chosen tool's attributes rather than from
            // the UUT's.
            await _measurementFieldService.UpsertDefaultValueByToolAttributeAsync(eventMessage.ServiceOrderItemId, eventMessage.ToolId);
        }
    }
}
