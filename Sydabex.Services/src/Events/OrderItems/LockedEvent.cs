/*
 * Event carrying an order id, an order item id, the prior WorkStatus, custom status text and an
 * explanation, all set by one constructor.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Services.Events.OrderItems
{
    internal sealed class LockedEvent
    {
        public LockedEvent(int orderId, int orderItemId, WorkStatus workStatusOld, string customWorkStatus,
            string explanation)
        {
            OrderId = orderId;
            WorkStatusOld = workStatusOld;
            OrderItemId = orderItemId;
            CustomWorkStatus = customWorkStatus;
            Explanation = explanation;
        }

        /// <summary>
        /// Unlike the other properties, this one has a public setter, so a consumer can change it
        /// after construction.
        /// </summary>
        public string CustomWorkStatus { get; set; }

        public WorkStatus WorkStatusOld { get; }

        public int OrderId { get; }

        public int OrderItemId { get; }

        public string Explanation { get; }
    }
}
