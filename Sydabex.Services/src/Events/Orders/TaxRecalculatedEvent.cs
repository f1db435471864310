/*
 * Event carrying one order id; its private setter is assigned only by the constructor.
 */
namespace Sydabex.Services.Events.Orders
{
    internal sealed class TaxRecalculatedEvent
    {
        public TaxRecalculatedEvent(int orderId)
        {
            OrderId = orderId;
        }

        public int OrderId { get; private set; }
    }
}
