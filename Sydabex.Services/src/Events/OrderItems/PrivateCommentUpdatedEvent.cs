/*
 * Event data for an updated private comment, holding a single integer id set by the constructor.
 */
namespace Sydabex.Services.Events.OrderItems
{
    internal sealed class PrivateCommentUpdatedEvent
    {
        public int ServiceOrderId { get; }

        public PrivateCommentUpdatedEvent(int serviceOrderItemId)
        {
            ServiceOrderId = serviceOrderItemId;
        }

    }
}
