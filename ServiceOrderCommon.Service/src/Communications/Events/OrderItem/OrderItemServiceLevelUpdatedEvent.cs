/*
 * MediatR notification that the service level changed on the given items of one order; it holds
 * only the order id and item ids.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events.OrderItem
{
    public sealed class OrderItemServiceLevelUpdatedEvent : INotification
    {
        public OrderItemServiceLevelUpdatedEvent(int serviceOrderId, int[] serviceOrderItemIds)
        {
            ServiceOrderId = serviceOrderId;
            ServiceOrderItemIds = serviceOrderItemIds;
        }

        public int ServiceOrderId { get; }
        public int[] ServiceOrderItemIds { get; }
    }
}
