/*
 * Describes one segment of a service schedule: its name, document references, notes, recurrence
 * settings, week-day filters, skip direction, group, level and department links, due-window
 * settings and pricing and agreement links. It refers to its parent schedule by ServiceScheduleId
 * and may point to other segments through OnFailSegmentId and OnSegmentId. The type holds data
 * only; it neither checks that the recurrence fields agree nor resolves any of the ids.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Responses.Schedules
{
    public sealed class ServiceScheduleSegmentResponse : BaseResponse
    {
        public string               SegmentName { get; set; }
        
        public int                  ServiceScheduleId { get; set; }
        
        /// <summary>
        /// Nullable id of another segment; nothing here checks that it differs from this segment's
        /// own Id.
        /// </summary>
        public int?                 OnFailSegmentId { get; set; }

        public string               DocumentNumber { get; set; }
        
        public string               DocumentSection { get; set; }
        
        public int?                 DisplayOrder { get; set; }
        
        public string               ServiceNotes { get; set; }
        
        public string               TaskNotes { get; set; }
        
        /// <summary>
        /// ServiceInterval is always present since it is not nullable, while the cycle, length,
        /// day, month and weekday fields below may each be null on their own.
        /// </summary>
        public ScheduleInterval     ServiceInterval { get; set; }
        
        public IntervalCycle?       IntervalCycle { get; set; }
        
        public int?                 IntervalLength { get; set; }

        public DayOfMonth?          OnDay { get; set; }
        
        public Months?              OnMonth { get; set; }
        
        /// <summary>
        /// Uses System.DayOfWeek from the base library rather than a project enum.
        /// </summary>
        public DayOfWeek?           WeekdayOfMonth { get; set; }
        
        public int?                 OnSegmentId { get; set; }
        
        /// <summary>
        /// Non-nullable, so when unset both week-day fields take the enum's zero value rather than
        /// null.
        /// </summary>
        public WeekDays             OnWeekDays { get; set; }
        
        public WeekDays             ExcludedWeekDays { get; set; }
        
        public ScheduleSkipDirection SkipDirection { get; set; }
        
        public int?                 ServiceGroupId { get; set; }
        
        public int?                 ServiceLevelId { get; set; }
        
        public int?                 DepartmentId { get; set; }

        public int?                 DepartmentEmployeeId { get; set; }

        public bool                 IsDeleted { get; set; }

        public bool                 IsInserted { get; set; }

        public bool                 LockedByVendor { get; set; }
        
        public int?                 ClientVendorId { get; set; }

        public int?                 AsFoundStandardGroupId { get; set; }

        public int?                 AsLeftStandardGroupId { get; set; }

        /// <summary>
        /// Each period enum sits next to a plain int day count, DaysBeforeDue or DaysAfterDue,
        /// which defaults to zero; the type does not link the two.
        /// </summary>
        public AdvanceRecallPeriod  AdvanceRecallPeriod { get; set; }

        public int                  DaysBeforeDue { get; set; }
        
        public PastDueGracePeriod   PastDueGracePeriod { get; set; }

        public int                  DaysAfterDue { get; set; }

        public UsePeriodInReports   UsePeriodInReports { get; set; }

        public DateAdjustment       DateAdjustment { get; set; }

        public int?                 ServicePricingId { get; set; }

        public int?                 ServiceAgreementId { get; set; }
        /// <summary>
        /// Two further non-nullable enums, so unset they take their zero values.
        /// </summary>
        public OriginalDueDateBasedOn OriginalDueDateBasedOn { get; set; }
        public NextServiceBasedOn NextServiceBasedOn { get; set; }
    }
}
