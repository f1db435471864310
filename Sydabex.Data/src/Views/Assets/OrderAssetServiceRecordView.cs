/*
 * Links an asset service record to its order item, its asset, and optionally its schedule segment.
 */
namespace Sydabex.Data.Views.Assets
{
    public class OrderAssetServiceRecordView
    {
        public int AssetServiceRecordId { get; set; }
        public int? ServiceScheduleSegmentId { get; set; }
        public int ServiceOrderItemId { get; set; }
        public int AssetId { get; set; }
    }
}
