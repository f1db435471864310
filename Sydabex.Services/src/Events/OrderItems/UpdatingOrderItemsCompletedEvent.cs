/*
 * Event data reporting how many order items an update run changed.
 */
namespace Sydabex.Services.Events.OrderItems
{
    public class UpdatingOrderItemsCompletedEvent
    {
        public UpdatingOrderItemsCompletedEvent(int countUpdatedOrderItems)
        {
            CountUpdatedOrderItems = countUpdatedOrderItems;
        }

        public int CountUpdatedOrderItems { get; }
    }
}
