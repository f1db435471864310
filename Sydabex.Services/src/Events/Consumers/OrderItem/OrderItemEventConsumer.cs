/*
 * Maps eleven order item and comment events onto calls into four injected services, so that a
 * change made elsewhere is followed by the matching bookkeeping. That bookkeeping covers starting
 * work, touching an order's last-updated time, recalculating prices, writing asset service records
 * or next-service dates, and recording status history. Each handler awaits its calls one after
 * another and holds no state beyond the injected services.
 */
using Sydabex.Core.Events;
using Sydabex.Core.Lib.Enums;
using Sydabex.Services.Events.OrderItems;
using Sydabex.Services.Events.Orders;
using Sydabex.Services.Services.Orders.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using System;
using System.Threading.Tasks;

namespace Sydabex.Services.Events.Consumers.OrderItem
{
    internal sealed class OrderItemEventConsumer : IAsyncConsumer<ServicedEvent>,
        IAsyncConsumer<UpdatedEvent>,
        IAsyncConsumer<AddedEvent>,
        IAsyncConsumer<PriceChangedEvent>,
        IAsyncConsumer<OrderItemPriceChangedEvent>,
        IAsyncConsumer<OrderItemResultChangedEvent>,
        IAsyncConsumer<ServicePrivateCommentUpdatedEvent>,
        IAsyncConsumer<TechnicianCommentUpdatedEvent>,
        IAsyncConsumer<ServiceCommentUpdatedEvent>,
        IAsyncConsumer<PrivateCommentUpdatedEvent>,
        IAsyncConsumer<OrderItemCompletedOnChangedEvent>
    {
        /// <summary>
        /// Shared order item service, used for starting work, item price recalculation, asset
        /// service records and next-service dates.
        /// </summary>
        private readonly IServiceOrderItemService _commonOrderItemService;
        private readonly IServiceOrderService _ordersService;
        private readonly IServiceOrderItemStatusHistoryService _serviceOrderItemStatusHistoryService;
        /// <summary>
        /// Local order item service, used only by the two comment handlers, which pass the event's
        /// ServiceOrderId.
        /// </summary>
        private readonly IOrderItemService _orderItemService;

        public OrderItemEventConsumer(
            IServiceOrderItemService commonOrderItemService,
            IServiceOrderService ordersService,
            IOrderItemService orderItemService,
            IServiceOrderItemStatusHistoryService serviceOrderItemStatusHistoryService
            )
        {
            _commonOrderItemService = commonOrderItemService;
            _ordersService = ordersService;
            _orderItemService = orderItemService;
            _serviceOrderItemStatusHistoryService = serviceOrderItemStatusHistoryService;
        }

        public async Task HandleEventAsync(ServicedEvent eventMessage)
        {
            await _commonOrderItemService.StartWorkAsync(eventMessage.ServiceOrderItemId);
        }

        /// <summary>
        /// Touches the last-updated time once per order id, in sequence. An event built from one id
        /// still arrives as a one-element array, so this single loop covers both constructors. An
        /// empty array makes no calls.
        /// </summary>
        public async Task HandleEventAsync(UpdatedEvent eventMessage)
        {
            foreach (var orderId in eventMessage.ServiceOrderIds)
            {
                await _ordersService.UpdateOrderLastUpdatedOnAsync(orderId);
            }
        }

        /// <summary>
        /// Recalculates prices and taxes for the whole order, unlike OrderItemPriceChangedEvent,
        /// which recalculates only the listed items.
        /// </summary>
        public async Task HandleEventAsync(PriceChangedEvent eventMessage)
        {
            await _ordersService.RecalculateOrderPricesAndTaxesAsync(eventMessage.OrderId);
        }

        /// <summary>
        /// Writes one note for the whole batch of added items first, then appends a Pending entry
        /// to each added item's status history.
        /// </summary>
        public async Task HandleEventAsync(AddedEvent eventMessage)
        {
            await _ordersService.CreateAssetsAddedNoteAsync(eventMessage.ServiceOrderId, eventMessage.ServiceOrderItemIds);

            foreach (var serviceOrderItemId in eventMessage.ServiceOrderItemIds)
            {
                // Builds one descriptor per item. If any awaited call throws, the loop stops and
                // the remaining items get no history entry.
                var descriptor = ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors
                    .AddServiceOrderItemStatusToHistoryDescriptor.Create(
                        serviceOrderItemId,
                        string.Empty,
                        null,
                        WorkStatus.Pending,
                        false);

                await _serviceOrderItemStatusHistoryService.AddServiceOrderItemStatusToHistoryAsync(descriptor);
            }
        }

        public async Task HandleEventAsync(OrderItemPriceChangedEvent eventMessage)
        {
            await _commonOrderItemService.RecalculateOrderItemPricesAsync(eventMessage.ServiceOrderItemIds);
        }

        /// <summary>
        /// Result changes feed into the asset service records of the listed items in a single call.
        /// </summary>
        public async Task HandleEventAsync(OrderItemResultChangedEvent eventMessage)
        {
            await _commonOrderItemService.UpdateAssetServiceRecordsAsync(eventMessage.ServiceOrderItemIds);
        }

        /// <summary>
        /// This comment kind and the technician comment only refresh the order's last-updated time.
        /// </summary>
        public async Task HandleEventAsync(ServicePrivateCommentUpdatedEvent eventMessage)
        {
            await _ordersService.UpdateOrderLastUpdatedOnAsync(eventMessage.ServiceOrderId);
        }

        public async Task HandleEventAsync(TechnicianCommentUpdatedEvent eventMessage)
        {
            await _ordersService.UpdateOrderLastUpdatedOnAsync(eventMessage.ServiceOrderId);
        }

        public async Task HandleEventAsync(ServiceCommentUpdatedEvent eventMessage)
        {
            await _orderItemService.UpdateServiceOrderItemAsync(eventMessage.ServiceOrderId);
        }

        public async Task HandleEventAsync(PrivateCommentUpdatedEvent eventMessage)
        {
            await _orderItemService.UpdateServiceOrderItemAsync(eventMessage.ServiceOrderId);
        }

        /// <summary>
        /// A changed completion date triggers a next-service recalculation for every listed item in
        /// one call.
        /// </summary>
        public async Task HandleEventAsync(OrderItemCompletedOnChangedEvent eventMessage)
        {
            await _commonOrderItemService.RecalculateOrderItemsNextServiceAsync(eventMessage.ServiceOrderItemIds);
        }
    }
}
