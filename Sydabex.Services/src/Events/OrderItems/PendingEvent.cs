/*
 * Event pairing an order id with one order item id; both are read-only after construction.
 */
namespace Sydabex.Services.Events.OrderItems
{
    public sealed class PendingEvent
    {
        public PendingEvent(int orderId, int orderItemId)
        {
            OrderId = orderId;
            OrderItemId = orderItemId;
        }

        public int OrderId { get; }

        public int OrderItemId { get; }
    }
}
