/*
 * Event carrying a single service order id, fixed at construction by a get-only property.
 */
namespace Sydabex.Services.Events.OrderTasks
{
    internal sealed class OrderTaskDeletedEvent
    {
        public OrderTaskDeletedEvent(int serviceOrderId)
        {
            ServiceOrderId = serviceOrderId;
        }

        public int ServiceOrderId { get; }
    }
}
