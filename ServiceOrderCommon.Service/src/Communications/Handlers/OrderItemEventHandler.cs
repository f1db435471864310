/*
 * Maps item-level notifications onto service calls. A PriceChangedEvent recalculates a whole
 * order's prices and taxes. An AddedEvent writes an assets-added note for the order and its new
 * items. An OrderItemPriceChangedEvent recalculates prices only for the listed items. Each handler
 * awaits a single service call and keeps no state of its own.
 */
using System.Threading;
using System.Threading.Tasks;

using MediatR;

using ServiceOrderCommon.Service.Communications.Events;
using ServiceOrderCommon.Service.Communications.Events.OrderItem;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;

namespace ServiceOrderCommon.Service.Communications.Handlers
{
    internal sealed class OrderItemEventHandler :
        INotificationHandler<PriceChangedEvent>, 
        INotificationHandler<AddedEvent>, 
        INotificationHandler<OrderItemPriceChangedEvent>
    {
        private readonly IServiceOrderService _serviceOrderService;
        private readonly IServiceOrderItemService _serviceOrderItemService;
        
        public OrderItemEventHandler(IServiceOrderService serviceOrderService, IServiceOrderItemService serviceOrderItemService)
        {
            _serviceOrderService = serviceOrderService;
            _serviceOrderItemService = serviceOrderItemService;
        }

        public async Task Handle(PriceChangedEvent notification, CancellationToken cancellationToken)
        {
            await _serviceOrderService.RecalculateOrderPricesAndTaxesAsync(notification.OrderId);
        }

        public async Task Handle(AddedEvent notification, CancellationToken cancellationToken)
        {
            await _serviceOrderService.CreateAssetsAddedNoteAsync(notification.ServiceOrderId, notification.ServiceOrderItemIds);
        }

        public async Task Handle(OrderItemPriceChangedEvent notification, CancellationToken cancellationToken)
        {
            // Works on the given item ids, unlike the PriceChangedEvent handler above, which
            // recalculates the whole order, taxes included.
            await _serviceOrderItemService.RecalculateOrderItemPricesAsync(notification.ServiceOrderItemIds);
        }
    }
}
