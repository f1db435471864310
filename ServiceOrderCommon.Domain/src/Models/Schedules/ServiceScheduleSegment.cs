/*
 * Describes one recurring part of a service schedule: its interval, weekday and month rules,
 * recall and grace windows, and the group, vendor, level, pricing and agreement it uses. Options
 * selected for the segment are reached through ServiceScheduleOption rows, and it implements the
 * UTC timestamp and log metadata interfaces.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using System;
using System.Collections.Generic;

namespace ServiceOrderCommon.Domain.Models.Schedules
{
    public class ServiceScheduleSegment : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        public string SegmentName { get; set; }

        public int ServiceScheduleId { get; set; }

        public string ServiceNotes { get; set; }

        public ScheduleInterval ServiceInterval { get; set; }

        public WeekDays OnWeekDays { get; set; }

        /// <summary>
        /// Kept separate from OnWeekDays, so a segment can name both the days it runs on and the
        /// days it must avoid, with SkipDirection stored alongside.
        /// </summary>
        public WeekDays ExcludedWeekDays { get; set; }

        public ScheduleSkipDirection SkipDirection { get; set; }

        public int? ServiceSiteId { get; set; }

        public int? ServiceGroupId { get; set; }

        public virtual ServiceGroup ServiceGroup { get; set; }

        public int? DepartmentEmployeeId { get; set; }

        public int? OnSegmentId { get; set; }

        public int? ClientVendorId { get; set; }

        public virtual ClientVendor ClientVendor { get; set; }

        public int? AsFoundStandardGroupId { get; set; }

        public int? AsLeftStandardGroupId { get; set; }

        /// <summary>
        /// IntervalLength and IntervalCycle form a count and unit pair; this class accepts any int
        /// as the count, zero or negative included.
        /// </summary>
        public int IntervalLength { get; set; }

        public IntervalCycle IntervalCycle { get; set; }

        public DayOfWeek WeekdayOfMonth { get; set; }

        public Months OnMonth { get; set; }

        public DayOfMonth OnDay { get; set; }

        public DateAdjustment DateAdjustment { get; set; }

        public AdvanceRecallPeriod AdvanceRecallPeriod { get; set; }

        /// <summary>
        /// DaysBeforeDue and DaysAfterDue are plain day counts stored beside the recall and grace
        /// period settings; nothing here links their values.
        /// </summary>
        public int DaysBeforeDue { get; set; }

        public PastDueGracePeriod PastDueGracePeriod { get; set; }

        public int DaysAfterDue { get; set; }

        public UsePeriodInReports UsePeriodInReports { get; set; }
        public NextServiceBasedOn NextServiceBasedOn { get; set; }
        public int? ServicePricingId { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        public int? ServiceLevelId { get; set; }

        public virtual ServiceLevel ServiceLevel { get; set; }

        public int? ServiceAgreementId { get; set; }

        /// <summary>
        /// Fully qualified because the Agreements namespace is not imported in this file.
        /// </summary>
        public virtual Agreements.ServiceAgreement ServiceAgreement { get; set; }

        public virtual ICollection<ServiceScheduleOption> ServiceScheduleOptions { get; set; }

        /// <summary>
        /// Pipe-joins name, schedule id and vendor id; e.g. "North", 12 and a null vendor give
        /// "North|12|".
        /// </summary>
        public string GetMetadata()
        {
            return $"{SegmentName}|{ServiceScheduleId}|{ClientVendorId}";
        }
    }
}
