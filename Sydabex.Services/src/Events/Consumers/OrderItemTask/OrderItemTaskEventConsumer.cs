/*
 * Handles order item task events. A checklist change records the current employee from the request
 * context as the item's checking technician. Task deletion and task price changes trigger order
 * item price recalculation.
 */
using Sydabex.Core.Events;
using Sydabex.Core.Interfaces;
using Sydabex.Services.Events.OrderItemTasks;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using System;
using System.Threading.Tasks;

namespace Sydabex.Services.Events.Consumers.OrderItemTask
{
    internal sealed class OrderItemTaskEventConsumer : IAsyncConsumer<ChecklistModifiedEvent>,
        IAsyncConsumer<DeletedEvent>,
        IAsyncConsumer<OrderItemTaskPriceChangedEvent>
    {
        private readonly IServiceOrderItemService _orderItemService;
        private readonly ISydabexContext _sydabexContext;

        public OrderItemTaskEventConsumer(
            IServiceOrderItemService orderItemService,
            ISydabexContext sydabexContext
            )
        {
            _orderItemService = orderItemService;
            _sydabexContext = sydabexContext;
        }

        public async Task HandleEventAsync(ChecklistModifiedEvent eventMessage)
        {
            // Name, local time and employee id come from the context when the handler runs, not
            // from the event.
            await _orderItemService.UpdateCheckedTechnicianAsync(
                eventMessage.OrderItemId,
                _sydabexContext.EmployeeFullName,
                _sydabexContext.ClientLocalTime,
                _sydabexContext.EmployeeId);
        }

        /// <summary>
        /// Deletion passes a collection of item ids in one call, while the task price handler
        /// passes a single id to the same method name.
        /// </summary>
        public async Task HandleEventAsync(DeletedEvent eventMessage)
        {
            await _orderItemService.RecalculateOrderItemPricesAsync(eventMessage.OrderItemIds);
        }

        public async Task HandleEventAsync(OrderItemTaskPriceChangedEvent eventMessage)
        {
            await _orderItemService.RecalculateOrderItemPricesAsync(eventMessage.ServiceOrderItemId);
        }
    }
}
