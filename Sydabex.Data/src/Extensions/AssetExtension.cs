/*
 * Helpers that build asset display numbers and asset-to-segment views, and test whether a list of
 * those views holds an asset, optionally narrowed to one schedule segment.
 */
using Sydabex.Data.Views.Assets;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Data.Extensions
{
    public static class AssetExtension
    {
        /// <summary>
        /// Returns the first of part number, serial number and asset tag that is not blank: part "
        /// " and serial "S1" give "S1"; the tag is returned as given, even if it is null or blank.
        /// </summary>
        public static string AssetNumber(string partNumber, string serialNumber, string assetTag)
        {
            if (!string.IsNullOrWhiteSpace(partNumber))
            {
                return partNumber;
            }
            if (!string.IsNullOrWhiteSpace(serialNumber))
            {
                return serialNumber;
            }
            return assetTag;
        }

        public static List<AssetSegmentView> CreateAssetSegmentViews(int[] assetIds, int[] scheduleSegmentIds)
        {
            // Segment ids are paired with assets by position only when both arrays have the same
            // length; 3 assets with 2 segment ids, or a null array, give every view a null
            // segment.
            var verifiedSegmentIds = assetIds.Length == scheduleSegmentIds?.Length ? scheduleSegmentIds : default;
            return assetIds
                .Select((item, i) => AssetSegmentView.Create(item, verifiedSegmentIds?[i]))
                .ToList();
        }

        public static List<AssetSegmentView> CreateAssetSegmentViews(List<ServiceOrderItem> serviceOrderItems)
        {
            return serviceOrderItems.Select(AssetSegmentView.Create).ToList();
        }

        public static bool ContainsAssetSegment(this List<AssetSegmentView> segmentViews, int assetId, int? segmentId)
        {
            // A null, zero or negative segmentId fails this test, so the match falls back to the
            // asset id alone.
            if (segmentId > 0)
            {
                return segmentViews.Any(item => item.AssetId == assetId && item.ScheduleSegmentId == segmentId);
            }
            return segmentViews.Any(item => item.AssetId == assetId);
        }
    }
}
