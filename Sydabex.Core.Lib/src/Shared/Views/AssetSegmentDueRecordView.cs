/*
 * Holds one service segment that an asset is due for, with its last and next service dates. Only
 * AssetId and ScheduleName can be set after construction.
 */
using System;

namespace Sydabex.Core.Shared.Views
{
    public class AssetSegmentDueRecordView
    {
        public int AssetId { get; set; }
        public int ServiceScheduleSegmentId { get; }
        public DateTime? LastServiceDate { get; }
        public DateTime? NextServiceDate { get; }
        public string ScheduleName { get; set; }
        public string SegmentName { get; }
        public string ServiceLevelCode { get; }

        /// <summary>
        /// Copies the segment's id, name and service level code from the given segment. AssetId and
        /// ScheduleName are not set here, so callers must assign them afterwards or they stay 0 and
        /// null.
        /// </summary>
        public AssetSegmentDueRecordView(AssetSegmentDueView segment, DateTime nextServiceDate, DateTime? lastServiceDate)
        {
            this.ServiceScheduleSegmentId = segment.SegmentId;
            this.LastServiceDate = lastServiceDate;
            this.NextServiceDate = nextServiceDate;
            this.SegmentName = segment.SegmentName;
            this.ServiceLevelCode = segment.ServiceLevelCode;
        }
    }
}
