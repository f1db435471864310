/*
 * Extracts ids from order asset service record views: the distinct schedule segment ids present,
 * the distinct assets with no segment, and the segment belonging to one service record.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Data.Views.Assets;

namespace Sydabex.Services.Extensions.AssetServiceRecord
{
    public static class OrderAssetServiceRecordViewExtension
    {
        public static int[] GetServiceScheduleSegmentIds(this IList<OrderAssetServiceRecordView>
            orderItemsAssetServiceRecordViews)
        {
            // Rows with a null ServiceScheduleSegmentId are skipped and duplicates collapse, so
            // segments [3, null, 3] give [3].
            return orderItemsAssetServiceRecordViews
                .Where(item => item.ServiceScheduleSegmentId.HasValue)
                .Select(item => item.ServiceScheduleSegmentId.Value)
                .Distinct()
                .ToArray();
        }

        public static int[] GetAssetsWithoutServiceScheduleSegment(this IList<OrderAssetServiceRecordView>
            orderItemsAssetServiceRecordViews)
        {
            // The complement of the method above: only rows without a segment contribute their
            // AssetId, and each asset appears once.
            return orderItemsAssetServiceRecordViews
                .Where(item => !item.ServiceScheduleSegmentId.HasValue)
                .Select(item => item.AssetId)
                .Distinct()
                .ToArray();
        }

        public static int? GetScheduleSegmentIdByServiceRecord(
            this IList<OrderAssetServiceRecordView> orderItemsAssetServiceRecordViews, int assetServiceRecordId)
        {
            // First() throws InvalidOperationException when no row has this record id; a matching
            // row with no segment returns null.
            return orderItemsAssetServiceRecordViews
                .Where(item => item.AssetServiceRecordId == assetServiceRecordId)
                .Select(item => item.ServiceScheduleSegmentId)
                .First();
        }
    }
}
