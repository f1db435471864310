/*
 * Event data for a withdrawn order item. Unlike Delayed, Resumed, Completed and Locked, it holds
 * no previous status, so its handler always recalculates prices.
 */
namespace Sydabex.Services.Events.OrderItems
{
    internal sealed class WithdrawnEvent
    {
        public WithdrawnEvent(int orderItemId, string customWorkStatus, string explanation)
        {
            OrderItemId = orderItemId;
            CustomWorkStatus = customWorkStatus;
            Explanation = explanation;
        }
        public int OrderItemId { get; }

        public string CustomWorkStatus { get; }

        public string Explanation { get; }
    }
}
