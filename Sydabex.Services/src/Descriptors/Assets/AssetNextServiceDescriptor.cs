/*
 * Holds the inputs for moving an asset's next service and derives two flags from which optional
 * values are present.
 */
using System;

namespace Sydabex.Services.Descriptors.Assets
{
    public class AssetNextServiceDescriptor
    {
        public int ServiceOrderItemId { get; set; }

        public int AssetServiceRecordId { get; set; }

        public bool IsForward { get; set; }

        public int? ScheduleSegmentId { get; set; }

        public DateTime? NextServiceDate { get; set; }

        /// <summary>
        /// True only when forwarding is requested and both a date and a segment are given.
        /// </summary>
        public bool ForwardNextService => IsForward && NextServiceDate.HasValue && ScheduleSegmentId.HasValue;

        /// <summary>
        /// False only when both a date and a segment are present; e.g. date set, segment null gives
        /// true.
        /// </summary>
        public bool IsNeedToResetNextService => NextServiceDate.HasValue ? !ScheduleSegmentId.HasValue : true;
    }
}
