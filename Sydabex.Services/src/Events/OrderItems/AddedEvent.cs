/*
 * Event pairing a service order id with the ids of its service order items, both fixed at
 * construction.
 */
namespace Sydabex.Services.Events.OrderItems
{
    public sealed class AddedEvent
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
