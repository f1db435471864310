/*
 * Event carrying only a count of updated order items, not their ids, fixed at construction.
 */
namespace Sydabex.Services.Events.Orders
{
    public sealed class OrderItemUpdatedEvent
    {
        public int UpdatedOrderItemsCount { get; }

        public OrderItemUpdatedEvent(int updatedOrderItemsCount)
        {
            UpdatedOrderItemsCount = updatedOrderItemsCount;
        }
    }
}
