/*
 * Event carrying one order item id; its private setter is assigned only by the constructor.
 */
namespace Sydabex.Services.Events.OrderItemTasks
{
    internal sealed class ChecklistModifiedEvent
    {
        public ChecklistModifiedEvent(int orderItemId)
        {
            OrderItemId = orderItemId;
        }

        public int OrderItemId { get; private set; }
    }
}
