/*
 * Carries a segment's id and name together with the fields describing its recurring schedule:
 * interval type, cycle and length, and month, day and weekday settings.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Core.Views
{
    public class SegmentLightView
    {
        public int SegmentId { get; set; }
        public string SegmentName { get; set; }
        public ScheduleInterval ServiceInterval { get; set; }
        public IntervalCycle IntervalCycle { get; set; }
        public int IntervalLength { get; set; }
        public DayOfMonth OnDay { get; set; }
        public Months OnMonth { get; set; }
        public WeekDays WeekDays { get; set; }
        public DayOfWeek WeekdayOfMonth { get; set; }
        public string OnSegmentName { get; set; }
    }
}
