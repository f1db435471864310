/*
 * Event carrying one or more order item ids; the single-id constructor wraps its id in a
 * one-element array, so consumers always read an array.
 */
namespace Sydabex.Services.Events.OrderItemTasks
{
    internal sealed class DeletedEvent
    {
        public DeletedEvent(int orderItemId)
        {
            OrderItemIds = new[] { orderItemId };
        }

        public DeletedEvent(int[] orderItemIds)
        {
            OrderItemIds = orderItemIds;
        }

        public int[] OrderItemIds { get; private set; }
    }
}
