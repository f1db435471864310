/*
 * Event data naming the order whose prices changed, set once in the constructor.
 */
namespace Sydabex.Services.Events.OrderItems
{
    internal sealed class PriceChangedEvent
    {
        public PriceChangedEvent(int orderId)
        {
            OrderId = orderId;
        }

        public int OrderId { get; private set; }
    }
}
