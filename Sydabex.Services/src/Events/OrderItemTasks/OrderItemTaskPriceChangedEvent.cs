/*
 * Event carrying a single service order item id, set once in the constructor and read-only
 * afterwards.
 */
namespace Sydabex.Services.Events.OrderItemTasks
{
    internal sealed class OrderItemTaskPriceChangedEvent
    {
        public OrderItemTaskPriceChangedEvent(int serviceOrderItemId)
        {
            ServiceOrderItemId = serviceOrderItemId;
        }

        public int ServiceOrderItemId { get; }
    }
}
