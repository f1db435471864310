/*
 * Immutable event stating that the secondary tool was unassigned from one service order item.
 */
namespace Sydabex.Services.Events.Measurments
{
    public class SecondaryToolUnassignedEvent
    {
        public SecondaryToolUnassignedEvent(int serviceOrderItemId)
        {
            ServiceOrderItemId = serviceOrderItemId;
        }

        public int ServiceOrderItemId { get; }
    }
}
