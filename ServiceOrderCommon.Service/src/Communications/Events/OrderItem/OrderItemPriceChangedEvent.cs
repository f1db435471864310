/*
 * MediatR notification listing order item ids whose prices OrderItemEventHandler recalculates in
 * one call.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events.OrderItem
{
    public sealed class OrderItemPriceChangedEvent : INotification
    {
        public OrderItemPriceChangedEvent(int[] serviceOrderItemIds)
        {
            ServiceOrderItemIds = serviceOrderItemIds;
        }

        public int[] ServiceOrderItemIds { get; }
    }
}
