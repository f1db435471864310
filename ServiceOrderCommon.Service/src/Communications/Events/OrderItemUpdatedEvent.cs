/*
 * MediatR notification carrying how many order items were updated, as a count rather than as ids.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events
{
    public sealed class OrderItemUpdatedEvent : INotification
    {
        public OrderItemUpdatedEvent(int updatedOrderItemsCount)
        {
            UpdatedOrderItemsCount = updatedOrderItemsCount;
        }

        public int UpdatedOrderItemsCount { get; }
    }
}
