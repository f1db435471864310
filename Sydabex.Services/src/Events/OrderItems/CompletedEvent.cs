/*
 * Event describing an order item's completion: the item id, an asset service record id and the
 * WorkStatus passed in as the old status, with an optional custom status and explanation.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Services.Events.OrderItems
{
    internal sealed class CompletedEvent
    {
        /// <summary>
        /// Leaves CustomWorkStatus and Explanation null, so consumers must allow for both being
        /// missing.
        /// </summary>
        public CompletedEvent(int orderItemId, int assetServiceRecordId,
            WorkStatus workStatusOld)
        {
            OrderItemId = orderItemId;
            WorkStatusOld = workStatusOld;
            AssetServiceRecordId = assetServiceRecordId;
        }

        public CompletedEvent(int orderItemId, int assetServiceRecordId,
            WorkStatus workStatusOld, string customWorkStatus, string explanation)
        {
            OrderItemId = orderItemId;
            WorkStatusOld = workStatusOld;
            AssetServiceRecordId = assetServiceRecordId;
            CustomWorkStatus = customWorkStatus;
            Explanation = explanation;
        }

        public int OrderItemId { get; }

        public int AssetServiceRecordId { get; }

        public WorkStatus WorkStatusOld { get; }

        public string CustomWorkStatus { get; }

        public string Explanation { get; }
    }
}
