/*
 * Event carrying one service order id, assigned once by the constructor and read-only afterwards.
 */
namespace Sydabex.Services.Events.Orders
{
    internal sealed class ServicePrivateCommentUpdatedEvent
    {
        public ServicePrivateCommentUpdatedEvent(int serviceOrderId)
        {
            ServiceOrderId = serviceOrderId;
        }

        public int ServiceOrderId { get; }
    }
}
