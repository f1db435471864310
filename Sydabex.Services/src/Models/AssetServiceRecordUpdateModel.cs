/*
 * Carries the values for updating one asset service record: the record and asset ids, plus an
 * optional service order item, next service date, schedule segment, interval, level, forward
 * segment and due date.
 */
using System;

using Sydabex.Core.Lib.Enums;

namespace Sydabex.Services.Models
{
    public sealed class AssetServiceRecordUpdateModel
    {
        public int AssetServiceRecordId { get; set; }

        public int AssetId { get; set; }

        public int? ServiceOrderItemId { get; set; }

        public DateTime? NextServiceDate { get; set; }

        public int? ServiceScheduleSegmentId { get; set; }

        public ScheduleInterval? ScheduleInterval { get; set; }

        public string NextServiceLevel { get; set; }

        public int? ForwardSegmentId { get; set; }

        public DateTime? DueDate { get; set; }
    }
}
