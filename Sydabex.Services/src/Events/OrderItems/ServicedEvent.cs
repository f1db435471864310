/*
 * Event data naming the service order item whose work is started by the handler.
 */
namespace Sydabex.Services.Events.OrderItems
{
    internal sealed class ServicedEvent
    {
        public ServicedEvent(int serviceOrderItemId)
        {
            ServiceOrderItemId = serviceOrderItemId;
        }

        public int ServiceOrderItemId { get; }
    }
}
