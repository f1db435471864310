/*
 * Carries one service schedule segment's interval, recall and grace settings as flat settable
 * properties, with no logic of its own.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Shared.Views
{
    public class AssetSegmentDueView
    {
        public int SegmentId { get; set; }
        public int ServiceScheduleId { get; set; }
        /// <summary>
        /// Nullable, unlike the segment and schedule ids, so a segment may have no linked segment.
        /// </summary>
        public int? OnSegmentId { get; set; }
        public string SegmentName { get; set; }
        public string ServiceLevelCode { get; set; }
        public ScheduleInterval IntervalType { get; set; }
        public IntervalCycle IntervalCycle { get; set; }
        public int IntervalLength { get; set; }
        public DayOfMonth OnDay { get; set; }
        public Months OnMonth { get; set; }
        public WeekDays OnWeekdays { get; set; }
        /// <summary>
        /// Typed as System.DayOfWeek, a single day, whereas OnWeekdays uses the project's WeekDays
        /// enum.
        /// </summary>
        public DayOfWeek WeekdayOfMonth { get; set; }
        public AdvanceRecallPeriod AdvanceRecallPeriod { get; set; }
        public int DaysBeforeDue { get; set; }
        public PastDueGracePeriod PastDueGracePeriod { get; set; }
        public int DaysAfterDue { get; set; }
        public UsePeriodInReports UsePeriodInReports { get; set; }
        public DateAdjustment DateAdjustment { get; set; }
    }
}
