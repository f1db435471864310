/*
 * Carries the settings of a schedule segment for editing: identity and names, the interval with
 * its length and cycle, the weekdays, month, day or weekday of month it falls on, advance recall
 * and past-due grace settings with their day counts, and the reporting and due-date basis options.
 */
using Sydabex.Core.Lib.Enums;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.Schedules
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public class ScheduleSegmentUpdateView
    {
        public int ScheduleSegmentId { get; set; }

        public int ServiceScheduleId { get; set; }

        public string ScheduleName { get; set; }

        public string SegmentName { get; set; }

        public ScheduleInterval ScheduleInterval { get; set; }

        public int IntervalLength { get; set; }

        public IntervalCycle IntervalCycle { get; set; }

        public WeekDays OnWeekDays { get; set; }

        public Months OnMonth { get; set; }

        public DayOfMonth OnDay { get; set; }

        /// <summary>
        /// Uses System.DayOfWeek rather than a project enum, so Sunday is 0.
        /// </summary>
        public DayOfWeek WeekdayOfMonth { get; set; }

        public AdvanceRecallPeriod AdvanceRecallPeriod { get; set; }

        public int DaysBeforeDue { get; set; }

        public PastDueGracePeriod PastDueGracePeriod { get; set; }

        public int DaysAfterDue { get; set; }

        public UsePeriodInReports UsePeriodInReports { get; set; }

        public OriginalDueDateBasedOn OriginalDueDateBasedOn { get; set; }
    }
}
