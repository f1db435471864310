/*
 * Pairs an asset id with an optional schedule segment id. A null ScheduleSegmentId is accepted by
 * Create and stored as is.
 */
namespace ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors
{
    public class AssetDueSegmentDescriptor
    {
        public int AssetId { get; set; }
        public int? ScheduleSegmentId { get; set; }

        public static AssetDueSegmentDescriptor Create(int assetId, int? scheduleSegmentId)
        {
            return new AssetDueSegmentDescriptor
            {
                AssetId = assetId,
                ScheduleSegmentId = scheduleSegmentId
            };
        }
    }
}
