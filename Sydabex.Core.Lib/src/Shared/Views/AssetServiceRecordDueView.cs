/*
 * Flattens an asset service record together with its order item's status and results, used to work
 * out when the next service falls due. The record's own result statuses sit beside the order
 * item's statuses, and the item's as-found and as-left values may be null.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Core.Shared.Views
{
    public class AssetServiceRecordDueView
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        /// <summary>
        /// Segment the next service moves to. It counts only together with ForwardNextService and
        /// NextServiceDate.
        /// </summary>
        public int? ForwardSegmentId { get; set; }
        public int ServiceScheduleSegmentId { get; set; }
        public ScheduleInterval ServiceInterval { get; set; }
        public int? OnSegmentId { get; set; }
        public int ServiceScheduleId { get; set; }
        public string SegmentName { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? ServiceDate { get; set; }
        public AssetServiceResultStatus ResultStatus { get; set; }
        public AssetServiceResultStatus AsFoundResult { get; set; }
        public AssetServiceResultStatus AsLeftResult { get; set; }
        public int ServiceOrderItemId { get; set; }
        public ServiceOrderStatus OrderStatus { get; set; }
        public ServiceResultStatus ItemResultStatus { get; set; }
        public ServiceResultStatus? ItemAsFoundResult { get; set; }
        public ServiceResultStatus? ItemAsLeftResult { get; set; }
        public DateTime? CompletedOn { get; set; }
        public DateTime? NextServiceDate { get; set; }
        /// <summary>
        /// Setting this alone is not enough. IsForward stays false until ForwardSegmentId and
        /// NextServiceDate are also filled.
        /// </summary>
        public bool ForwardNextService { get; set; }

        /// <summary>
        /// True when the next service moves forward: the flag is set and both a target segment and a
        /// next date exist, as on the asset service record.
        /// </summary>
        public bool IsForward()
        {
            return ForwardNextService && ForwardSegmentId != null && NextServiceDate != null;
        }
    }
}
