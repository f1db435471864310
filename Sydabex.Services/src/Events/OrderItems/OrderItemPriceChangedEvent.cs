/*
 * Event carrying several service order item ids as an array, read-only after construction.
 */
namespace Sydabex.Services.Events.OrderItems
{
    internal sealed class OrderItemPriceChangedEvent
    {
        public OrderItemPriceChangedEvent(int[] serviceOrderItemIds)
        {
            ServiceOrderItemIds = serviceOrderItemIds;
        }

        public int[] ServiceOrderItemIds { get; }
    }
}
