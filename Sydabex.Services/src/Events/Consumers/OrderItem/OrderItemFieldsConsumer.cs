/*
 * Handles an updated field value on an order item by recording which technician checked it. The
 * event supplies only the field id. The technician's name, employee id and client local time are
 * read from the current request context when the handler runs.
 */
using Sydabex.Core.Events;
using Sydabex.Core.Interfaces;
using Sydabex.Services.Events.OrderItemTasks;
using Sydabex.Services.Services.Orders.Interfaces;
using System;
using System.Threading.Tasks;

namespace Sydabex.Services.Events.Consumers.OrderItem
{
    internal sealed class OrderItemFieldsConsumer : IAsyncConsumer<UpdatedOrderItemFieldValueEvent>
    {
        private readonly IOrderItemService _orderItemService;
        private readonly ISydabexContext _sydabexContext;

        public OrderItemFieldsConsumer(IOrderItemService orderItemService, ISydabexContext sydabexContext)
        {
            _orderItemService = orderItemService;
            _sydabexContext = sydabexContext;
        }

        public async Task HandleEventAsync(UpdatedOrderItemFieldValueEvent eventMessage)
        {
            await _orderItemService.UpdateCheckedTechnicianByServiceOrderItemFieldAsync(
                eventMessage.ServiceOrderItemFieldId,
                _sydabexContext.EmployeeFullName,
                _sydabexContext.ClientLocalTime,
                _sydabexContext.EmployeeId);
        }
    }
}
