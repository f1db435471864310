/*
 * Recalculates prices after a part repair change. It works at item level when the event names at
 * least one non-null order item id, and at order level otherwise, never both.
 */
using Sydabex.Core.Events;
using Sydabex.Services.Events.OrderItemParts;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Services.Events.Consumers.OrderItem
{
    internal sealed class PartRepairEventConsumer : IAsyncConsumer<PartRepairChangedEvent>
    {
        private readonly IServiceOrderItemService _serviceOrderItemService;
        private readonly IServiceOrderService _ordersService;

        public PartRepairEventConsumer(
            IServiceOrderItemService serviceOrderItemService,
            IServiceOrderService ordersService)
        {
            _serviceOrderItemService = serviceOrderItemService;
            _ordersService = ordersService;
        }

        public async Task HandleEventAsync(PartRepairChangedEvent eventMessage)
        {
            // A null array, an empty array and an array holding only nulls all fall to the
            // order-level branch; for example, the constructor that takes only a service order id
            // yields an empty array and lands there.
            if (eventMessage.OrderItemIds != null && eventMessage.OrderItemIds.Any(item => item != null))
            {
                // Nulls are dropped before unwrapping, so {5, null, 7} becomes {5, 7}.
                var orderItemIds = eventMessage.OrderItemIds.Where(item => item != null).Select(item => item.Value).ToArray();

                await _serviceOrderItemService.RecalculateOrderItemPricesAsync(orderItemIds);
            }
            else
            {
                await _ordersService.RecalculateOrderPricesAndTaxesAsync(eventMessage.ServiceOrderId);
            }
        }
    }
}
