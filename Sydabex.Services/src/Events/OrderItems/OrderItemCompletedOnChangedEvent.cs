/*
 * Event carrying an array of service order item ids, storing the array reference it is given.
 */
namespace Sydabex.Services.Events.OrderItems
{
    internal sealed class OrderItemCompletedOnChangedEvent
    {
        public int[] ServiceOrderItemIds { get; }

        public OrderItemCompletedOnChangedEvent(int[] serviceOrderItemIds)
        {
            ServiceOrderItemIds = serviceOrderItemIds;
        }
    }
}
