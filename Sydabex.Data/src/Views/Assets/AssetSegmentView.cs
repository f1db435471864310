/*
 * Minimal pairing of an asset with the schedule segment it belongs to. The two factories build it
 * from bare ids or from an order item's asset service record.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Views.Assets
{
    public class AssetSegmentView
    {
        public int AssetId { get; set; }
        public int? ScheduleSegmentId { get; set; }

        public bool IsDeleted { get; set; }

        public int? ServiceOrderItemId { get; set; }

        /// <summary>
        /// Both factories leave IsDeleted false and ServiceOrderItemId null. Callers set those
        /// afterwards when they need them.
        /// </summary>
        public static AssetSegmentView Create(int assetId, int? scheduleSegmentId)
        {
            return new AssetSegmentView
            {
                AssetId = assetId,
                ScheduleSegmentId = scheduleSegmentId
            };
        }

        /// <summary>
        /// Reads both ids through item.AssetServiceRecord, so that record must be loaded on the
        /// item before this call.
        /// </summary>
        public static AssetSegmentView Create(ServiceOrderItem item)
        {
            return new AssetSegmentView
            {
                AssetId = item.AssetServiceRecord.AssetId,
                ScheduleSegmentId = item.AssetServiceRecord.ServiceScheduleSegmentId
            };
        }
    }
}
