/*
 * Immutable set of inputs for adding assets to a service order: the asset ids, the schedule
 * segment ids, the target order, and whether to use a due segment.
 */
using System.Collections.Generic;
using Sydabex.Core.Lib.Extensions;

namespace ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors
{
    public class AddAssetsToServiceOrderDescriptor
    {
        public int[] AssetIds { get; }
        public IEnumerable<int> ScheduleSegmentIds { get; }
        public int? MissedAsrId { get; }
        public int ServiceOrderId { get; }
        public bool UseDueSegment { get; }

        /// <summary>
        /// Unless told otherwise, UseDueSegment is true and MissedAsrId is null. The arrays and
        /// sequences are stored as given, without copying or null checks.
        /// </summary>
        public AddAssetsToServiceOrderDescriptor(int[] assetIds,
            IEnumerable<int> scheduleSegmentIds, int serviceOrderId, bool useDueSegment = true, int? missedAsrId = null)
        {
            AssetIds = assetIds;
            ScheduleSegmentIds = scheduleSegmentIds;
            ServiceOrderId = serviceOrderId;
            UseDueSegment = useDueSegment;
            MissedAsrId = missedAsrId;
        }
    }
}
