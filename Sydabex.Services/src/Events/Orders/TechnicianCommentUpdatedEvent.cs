/*
 * Event carrying a single service order id, fixed at construction by a get-only property.
 */
namespace Sydabex.Services.Events.Orders
{
    internal sealed class TechnicianCommentUpdatedEvent
    {
        public TechnicianCommentUpdatedEvent(int serviceOrderId)
        {
            ServiceOrderId = serviceOrderId;
        }

        public int ServiceOrderId { get; }
    }
}
