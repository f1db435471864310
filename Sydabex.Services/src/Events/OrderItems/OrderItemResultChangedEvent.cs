/*
 * Event carrying the ids of service order items as one array, fixed when constructed.
 */
namespace Sydabex.Services.Events.OrderItems
{
    public class OrderItemResultChangedEvent
    {
        public OrderItemResultChangedEvent(int[] serviceOrderItemIds)
        {
            ServiceOrderItemIds = serviceOrderItemIds;
        }

        public int[] ServiceOrderItemIds { get; }
    }
}
