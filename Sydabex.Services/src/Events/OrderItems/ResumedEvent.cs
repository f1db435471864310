/*
 * Event data for a resumed order item. The previous WorkStatus lets the handler decide whether to
 * recalculate prices, and the custom status and explanation go into the history entry.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Services.Events.OrderItems
{
    public sealed class ResumedEvent
    {
        public ResumedEvent(int orderItemId, WorkStatus workStatusOld, string customWorkStatus, string explanation)
        {
            OrderItemId = orderItemId;
            WorkStatusOld = workStatusOld;
            CustomWorkStatus = customWorkStatus;
            Explanation = explanation;
        }

        public int OrderItemId { get; }

        public WorkStatus WorkStatusOld { get; }

        public string CustomWorkStatus { get; }

        public string Explanation { get; }
    }
}
