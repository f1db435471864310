/*
 * MediatR notification carrying one order id and its added item ids; OrderItemEventHandler turns
 * them into an assets-added note for the order.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events
{
    public sealed class AddedEvent : INotification
    {
        public AddedEvent(int serviceOrderId, int[] serviceOrderItemIds)
        {
            ServiceOrderId = serviceOrderId;
            ServiceOrderItemIds = serviceOrderItemIds;
        }

        public int ServiceOrderId { get; }

        public int[] ServiceOrderItemIds { get; }
    }
}
