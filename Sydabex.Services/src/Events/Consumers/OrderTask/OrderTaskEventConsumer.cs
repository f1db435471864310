/*
 * Recalculates an order's prices and taxes whenever one of its order tasks changes or is deleted.
 * Both events lead to the same single call, keyed by the service order id.
 */
using Sydabex.Core.Events;
using Sydabex.Services.Events.OrderTasks;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using System;
using System.Threading.Tasks;

namespace Sydabex.Services.Events.Consumers.OrderTask
{
    internal sealed class OrderTaskEventConsumer : IAsyncConsumer<OrderTaskChangedEvent>,
        IAsyncConsumer<OrderTaskDeletedEvent>
    {
        private readonly IServiceOrderService _ordersService;

        public OrderTaskEventConsumer(IServiceOrderService ordersService)
        {
            _ordersService = ordersService;
        }

        public async Task HandleEventAsync(OrderTaskChangedEvent eventMessage)
        {
            await _ordersService.RecalculateOrderPricesAndTaxesAsync(eventMessage.ServiceOrderId);
        }

        /// <summary>
        /// Deletion is handled exactly like a change; only the order id is read.
        /// </summary>
        public async Task HandleEventAsync(OrderTaskDeletedEvent eventMessage)
        {
            await _ordersService.RecalculateOrderPricesAndTaxesAsync(eventMessage.ServiceOrderId);
        }
    }
}
