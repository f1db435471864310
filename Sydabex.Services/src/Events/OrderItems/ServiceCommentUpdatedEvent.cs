/*
 * Event data for an updated service comment, carrying one integer id given at construction.
 */
namespace Sydabex.Services.Events.OrderItems
{
    internal sealed class ServiceCommentUpdatedEvent
    {
        public int ServiceOrderId { get; }

        public ServiceCommentUpdatedEvent(int serviceOrderItemId)
        {
            ServiceOrderId = serviceOrderItemId;
        }
    }
}
