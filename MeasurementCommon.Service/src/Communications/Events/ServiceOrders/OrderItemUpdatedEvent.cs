/*
 * MediatR notification holding one service order item ID, assigned once and exposed read-only.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.ServiceOrders
{
    public sealed class OrderItemUpdatedEvent : INotification
    {
        public OrderItemUpdatedEvent(int serviceOrderItemId)
        {
            ServiceOrderItemId = serviceOrderItemId;
        }

        public int ServiceOrderItemId { get; }
    }
}
