/*
 * Helpers over an order's asset service record views: they split the views by whether a schedule
 * segment is set, and map a service record to its segment.
 */
using System.Collections.Generic;
using System.Linq;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;

namespace ServiceOrderCommon.Service.Extensions.AssetServiceRecord
{
    public static class OrderAssetServiceRecordViewExtension
    {
        public static int[] GetServiceScheduleSegmentIds(this IList<OrderAssetServiceRecordView> orderItemsAssetServiceRecordViews)
        {
            // Returns each set segment id once, in first-seen order; views without a segment are
            // skipped.
            return orderItemsAssetServiceRecordViews.Where(item => item.ServiceScheduleSegmentId.HasValue)
                .Select(item => item.ServiceScheduleSegmentId!.Value)
                .Distinct()
                .ToArray();
        }

        public static int[] GetAssetsWithoutServiceScheduleSegment(this IList<OrderAssetServiceRecordView> orderItemsAssetServiceRecordViews)
        {
            // Returns distinct ids of assets that have a view with no segment; an asset with views
            // of both kinds appears here and also contributes to the segment ids.
            return orderItemsAssetServiceRecordViews.Where(item => item.ServiceScheduleSegmentId.HasValue == false).Select(item => item.AssetId).Distinct().ToArray();
        }

        public static int? GetScheduleSegmentIdByServiceRecord(this IList<OrderAssetServiceRecordView> orderItemsAssetServiceRecordViews, int assetServiceRecordId)
        {
            // First throws when no view has this service record id; a matching view without a
            // segment yields null.
            return orderItemsAssetServiceRecordViews
                .Where(item => item.AssetServiceRecordId == assetServiceRecordId)
                .Select(item => item.ServiceScheduleSegmentId).First();
        }
    }
}
