/*
 * Event carrying one service order id, set in the constructor and read-only afterwards.
 */
namespace Sydabex.Services.Events.OrderTasks
{
    internal sealed class OrderTaskChangedEvent
    {
        public OrderTaskChangedEvent(int serviceOrderId)
        {
            ServiceOrderId = serviceOrderId;
        }

        public int ServiceOrderId { get; }
    }
}
