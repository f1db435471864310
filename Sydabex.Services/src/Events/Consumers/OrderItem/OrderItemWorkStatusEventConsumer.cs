/*
 * Reacts to work status changes on a single order item by recording each new status in the item's
 * status history. Where needed, that entry is preceded by a price recalculation and, for
 * completion, an update of the asset's next-service record. Delayed, Resumed, Completed and Locked
 * recalculate only when the previous status was WaitingOnResults. Withdrawn recalculates
 * unconditionally, and Pending only writes history. Each handler awaits its steps in order, so a
 * failed recalculation or asset update prevents the history entry from being added.
 */
using Sydabex.Core.Events;
using Sydabex.Core.Lib.Enums;
using Sydabex.Services.Events.OrderItems;
using Sydabex.Services.Services.Assets.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using System;
using System.Threading.Tasks;

namespace Sydabex.Services.Events.Consumers.OrderItem
{
    internal sealed class OrderItemWorkStatusEventConsumer : IAsyncConsumer<DelayedEvent>,
        IAsyncConsumer<WithdrawnEvent>,
        IAsyncConsumer<ResumedEvent>,
        IAsyncConsumer<CompletedEvent>,
        IAsyncConsumer<LockedEvent>,
        IAsyncConsumer<PendingEvent>
    {
        /// <summary>
        /// Shared order item service; this class uses it only for price recalculation.
        /// </summary>
        private readonly IServiceOrderItemService _orderItemService;
        /// <summary>
        /// Asset service, called only when an item completes.
        /// </summary>
        private readonly IAssetService _assetService;
        private readonly IServiceOrderItemStatusHistoryService _serviceOrderItemStatusHistoryService;

        public OrderItemWorkStatusEventConsumer(
            IServiceOrderItemService orderItemService, 
            IAssetService assetService,
            IServiceOrderItemStatusHistoryService serviceOrderItemStatusHistoryService 
            )
        {
            _orderItemService = orderItemService;
            _serviceOrderItemStatusHistoryService = serviceOrderItemStatusHistoryService;
            _assetService = assetService;
        }

        public async Task HandleEventAsync(DelayedEvent eventMessage)
        {
            // Only a previous status of WaitingOnResults triggers a recalculation; with any other
            // old status the handler goes straight to the history entry.
            if (eventMessage.WorkStatusOld == WorkStatus.WaitingOnResults)
            {
                await _orderItemService.RecalculateOrderItemPricesAsync(eventMessage.OrderItemId);
            }

            // Every descriptor built in this class passes false as its last argument.
            var descriptor = AddServiceOrderItemStatusToHistoryDescriptor.CreateDelayed(
                eventMessage.OrderItemId,
                eventMessage.Explanation,
                eventMessage.CustomWorkStatus,
                false);

            await _serviceOrderItemStatusHistoryService.AddServiceOrderItemStatusToHistoryAsync(descriptor);
        }

        /// <summary>
        /// Withdrawn carries no previous status, so prices are recalculated before the withdrawn
        /// entry is logged, whatever the item's earlier state.
        /// </summary>
        public async Task HandleEventAsync(WithdrawnEvent eventMessage)
        {
            await _orderItemService.RecalculateOrderItemPricesAsync(eventMessage.OrderItemId);

            var descriptor = AddServiceOrderItemStatusToHistoryDescriptor.CreateWithdrawn(
                eventMessage.OrderItemId,
                eventMessage.Explanation,
                eventMessage.CustomWorkStatus,
                false);

            await _serviceOrderItemStatusHistoryService.AddServiceOrderItemStatusToHistoryAsync(descriptor);
        }

        /// <summary>
        /// Pending writes history only. Apart from the item id, nothing is read from the event.
        /// </summary>
        public async Task HandleEventAsync(PendingEvent eventMessage)
        {
            var descriptor = AddServiceOrderItemStatusToHistoryDescriptor.Create(
                eventMessage.OrderItemId,
                null,
                string.Empty,
                WorkStatus.Pending,
                false);

            await _serviceOrderItemStatusHistoryService.AddServiceOrderItemStatusToHistoryAsync(descriptor);
        }

        public async Task HandleEventAsync(ResumedEvent eventMessage)
        {
            if (eventMessage.WorkStatusOld == WorkStatus.WaitingOnResults)
            {
                await _orderItemService.RecalculateOrderItemPricesAsync(eventMessage.OrderItemId);
            }

            var descriptor = AddServiceOrderItemStatusToHistoryDescriptor.CreateInProgress(
                eventMessage.OrderItemId,
                eventMessage.Explanation,
                eventMessage.CustomWorkStatus,
                false);

            await _serviceOrderItemStatusHistoryService.AddServiceOrderItemStatusToHistoryAsync(descriptor);
        }

        /// <summary>
        /// Completion runs three steps in order: the optional recalculation, the next-service
        /// update for this one item, then the completed history entry.
        /// </summary>
        public async Task HandleEventAsync(CompletedEvent eventMessage)
        {
            if (eventMessage.WorkStatusOld == WorkStatus.WaitingOnResults)
            {
                await _orderItemService.RecalculateOrderItemPricesAsync(eventMessage.OrderItemId);
            }

            // The asset update takes a collection, so the single item id is wrapped in a
            // one-element array.
            await _assetService.UpdateAsrNextServiceByServiceOrderItemsAsync(new[]
            {
                    eventMessage.OrderItemId
            });

            var descriptor = AddServiceOrderItemStatusToHistoryDescriptor.CreateCompleted(
                eventMessage.OrderItemId,
                eventMessage.Explanation,
                eventMessage.CustomWorkStatus,
                false);

            await _serviceOrderItemStatusHistoryService.AddServiceOrderItemStatusToHistoryAsync(descriptor);
        }

        /// <summary>
        /// Locked follows the same pattern as Delayed and Resumed, differing only in the history
        /// descriptor it builds.
        /// </summary>
        public async Task HandleEventAsync(LockedEvent eventMessage)
        {
            if (eventMessage.WorkStatusOld == WorkStatus.WaitingOnResults)
            {
                await _orderItemService.RecalculateOrderItemPricesAsync(eventMessage.OrderItemId);
            }

            var descriptor = AddServiceOrderItemStatusToHistoryDescriptor.CreateLocked(
                eventMessage.OrderItemId,
                eventMessage.Explanation,
                eventMessage.CustomWorkStatus,
                false);

            await _serviceOrderItemStatusHistoryService.AddServiceOrderItemStatusToHistoryAsync(descriptor);
        }
    }
}
