/*
 * Event data listing updated orders; the single-id constructor wraps its id in a one-element
 * array, so handlers can loop over both forms.
 */
namespace Sydabex.Services.Events.OrderItems
{
    internal sealed class UpdatedEvent
    {
        public UpdatedEvent(int serviceOrderId)
        {
            ServiceOrderIds = new[] { serviceOrderId };
        }

        public UpdatedEvent(int[] serviceOrderIds)
        {
            ServiceOrderIds = serviceOrderIds;
        }
        
        public int[] ServiceOrderIds { get; }
    }
}
