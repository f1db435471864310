/*
 * Copies the next service date, segment id, level, forward segment id and due date from an
 * AssetServiceRecordUpdateModel into a result object.
 */
using System;
using Sydabex.Services.Models;

namespace Sydabex.Mobile.DataViews.LabelReports
{
    public class UpdateAsrSegmentResultView
    {
        public DateTime? NextServiceDate { get; private set; }
        public int? ServiceScheduleSegmentId { get; private set; }
        public string NextServiceLevel { get; private set; }
        public int? ForwardSegmentId { get; private set; }
        /// <summary>
        /// Unlike the other properties, DueDate has a public setter, so callers can replace it
        /// after CreateResult.
        /// </summary>
        public DateTime? DueDate { get; set; }

        public static UpdateAsrSegmentResultView CreateResult(AssetServiceRecordUpdateModel model)
        {
            return new UpdateAsrSegmentResultView
            {
                NextServiceLevel = model.NextServiceLevel,
                ServiceScheduleSegmentId = model.ServiceScheduleSegmentId,
                NextServiceDate = model.NextServiceDate,
                ForwardSegmentId = model.ForwardSegmentId,
                DueDate = model.DueDate
            };
        }
    }
}
