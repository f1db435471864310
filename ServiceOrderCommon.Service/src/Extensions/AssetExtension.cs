/*
 * Three helper groups live here. The first picks a display identifier for an asset and builds or
 * searches lists of asset-segment views. The second turns due-segment descriptors into asset and
 * segment id arrays of equal length and order, the parallel shape that the int[] overload of
 * CreateAssetSegmentViews takes. The third turns a work status into localized text.
 */
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Resources;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ServiceOrderCommon.Service.Extensions
{
    public static class AssetExtension
    {
        /// <summary>
        /// Part number wins over serial number whenever it is non-blank, and serial number wins
        /// over asset tag. The tag is returned even when it is blank or null; for example ("",
        /// "SN1", "T9") gives "SN1", and (" ", null, null) gives null.
        /// </summary>
        public static string AssetNumber(this string partNumber, string serialNumber, string assetTag)
        {
            switch ((!string.IsNullOrWhiteSpace(partNumber), !string.IsNullOrWhiteSpace(serialNumber)))
            {
                case (true, _):
                    return partNumber;

                case (_, true):
                    return serialNumber;
            }

            return assetTag;
        }
        
        public static List<AssetSegmentView> CreateAssetSegmentViews(this int[] assetIds, int[] scheduleSegmentIds)
        {
            // Segment ids are used only when the array has exactly one entry per asset. Otherwise
            // every view gets a null segment id; for example, 3 assets with 2 segment ids gives
            // three views without segments.
            var verifiedSegmentIds = scheduleSegmentIds?.Length == assetIds.Length ? scheduleSegmentIds : null;

            return assetIds
                .Select((item, i) => AssetSegmentView.Create(item, verifiedSegmentIds?[i]))
                .ToList();
        }

        public static List<AssetSegmentView> CreateAssetSegmentViews(this List<ServiceOrderItem> serviceOrderItems) =>
            serviceOrderItems
                .Select(AssetSegmentView.Create)
                .ToList();

        /// <summary>
        /// A positive segmentId needs both asset and segment to match. A null, zero or negative
        /// segmentId matches on the asset alone.
        /// </summary>
        public static bool ContainsAssetSegment(this List<AssetSegmentView> segmentViews,
            int assetId, int? segmentId) =>
            (segmentId > 0)
                ? segmentViews.Any(item => item.AssetId == assetId && item.ScheduleSegmentId == segmentId)
                : segmentViews.Any(item => item.AssetId == assetId);
    }
    
    public static class AssetScheduleSegmentExtension
    {
        public static int[] GetAssetIds(this IEnumerable<AssetDueSegmentDescriptor> descriptors) =>
            descriptors
                .Select(item => item.AssetId)
                .ToArray();

        /// <summary>
        /// Null segment ids become 0, so index i still lines up with GetAssetIds.
        /// </summary>
        public static int[] GetSegmentIds(this IEnumerable<AssetDueSegmentDescriptor> descriptors) =>
            descriptors
                .Select(item => item.ScheduleSegmentId ?? default)
                .ToArray();
    };
    
    public static class WorkStatusExtension
    {
        public static string ToText(this WorkStatus status)
        {
            // Any value not listed throws InvalidEnumArgumentException, with the value's name as
            // the message.
            return status switch
            {
                WorkStatus.Pending => Message.LightManager_OrderItem_WorkStatus_Pending,
                WorkStatus.InProgress => Message.LightManager_OrderItem_WorkStatus_InProgress,
                WorkStatus.Completed => Message.LightManager_OrderItem_WorkStatus_Completed,
                WorkStatus.Delayed => Message.LightManager_OrderItem_WorkStatus_Delayed,
                WorkStatus.Withdrawn => Message.LightManager_OrderItem_WorkStatus_Withdrawn,
                WorkStatus.Locked => Message.LightManager_OrderItem_WorkStatus_Locked,
                WorkStatus.New => Message.LightManager_OrderItem_WorkStatus_New,
                _ => throw new InvalidEnumArgumentException(status.ToString())
            };
        }   
    }
}
