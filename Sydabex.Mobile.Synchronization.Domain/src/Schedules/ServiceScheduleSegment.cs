namespace Sydabex.Mobile.Synchronization.Domain.Models.Schedules
{
    using System;

    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Entity;
    using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
    using Sydabex.Mobile.Synchronization.Domain.Models.Sites;
    using Sydabex.Mobile.Synchronization.Domain.Models.Standards;

    /// <summary>
    /// Service Schedule Segments
    /// </summary>
    public class ServiceScheduleSegment : BaseEntity
    {
        /// <summary>
        /// Gets or sets the SegmentName
        /// </summary>
        public string SegmentName { get; set; }

        /// <summary>
        /// Gets or sets the ServiceScheduleId
        /// </summary>
        public int ServiceScheduleId { get; set; }

        /// <summary>
        /// Gets or sets  Segment to loop back if this cycle is not met
        /// </summary>
        public int? OnFailSegmentId { get; set; }

        /// <summary>
        /// Gets or sets the DocumentNumber
        /// </summary>
        public string DocumentNumber { get; set; }

        /// <summary>
        /// Gets or sets the DocumentSection
        /// </summary>
        public string DocumentSection { get; set; }

        /// <summary>
        /// Gets or sets the DisplayOrder
        /// </summary>
        public int? DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets Service notes shown on orders and invoices
        /// </summary>
        public string ServiceNotes { get; set; }

        /// <summary>
        /// Gets or sets the TaskNotes
        /// </summary>
        public string TaskNotes { get; set; }

        /// <summary>
        /// Gets or sets the ServiceInterval
        /// </summary>
        public ScheduleInterval ServiceInterval { get; set; }

        /// <summary>
        /// Gets or sets Interval cycle
        /// </summary>
        public IntervalCycle IntervalCycle { get; set; }

        /// <summary>
        /// Gets or sets the IntervalLength
        /// </summary>
        public int IntervalLength { get; set; }

        /// <summary>
        /// Gets or sets the OnDay of month this service falls on
        /// </summary>
        public DayOfMonth OnDay { get; set; }
                
        /// <summary>
        /// Gets or sets the OnMonth
        /// </summary>
        public Months OnMonth { get; set; }

        /// <summary>
        /// Gets or sets the WeekdayOfMonth
        /// </summary>
        public DayOfWeek WeekdayOfMonth { get; set; }

        /// <summary>
        /// Gets or sets the Segment Previous
        /// </summary>
        public int? OnSegmentId { get; set; }

        /// <summary>
        /// Gets or sets OnWeekDays
        /// </summary>
        public WeekDays OnWeekDays { get; set; }

        /// <summary>
        /// Gets or sets Exclusions
        /// </summary>
        public WeekDays ExcludedWeekDays { get; set; }

        /// <summary>
        /// Gets or sets whether to skip if it falls on weekend or not
        /// </summary>
        public ScheduleSkipDirection SkipDirection { get; set; }

        /// <summary>
        /// Gets or sets ServiceGroupId
        /// </summary>
        public int? ServiceGroupId { get; set; }

        /// <summary>
        /// Gets or sets the ServiceLevelId
        /// </summary>
        public int? ServiceLevelId { get; set; }

        /// <summary>
        /// Gets or sets the DepartmentId
        /// </summary>
        public int? DepartmentId { get; set; }
        
        /// <summary>
        /// Gets or sets the DepartmentEmployeeId
        /// </summary>
        public int? DepartmentEmployeeId { get; set; }
        
        /// <summary>
        /// Gets or sets the IsDeleted
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the schedule segment is locked by a vendor that pushed this from the clients company
        /// </summary>
        public bool LockedByVendor { get; set; }

        /// <summary>
        /// Gets or sets the client/vendor that locked the segment
        /// </summary>
        public int? ClientVendorId { get; set; }

        /// <summary>
        /// Gets or sets the As Found Standard Group Id
        /// </summary>
        public int? AsFoundStandardGroupId { get; set; }

        /// <summary>
        /// Gets or sets the As Left Standard Group Id
        /// </summary>
        public int? AsLeftStandardGroupId { get; set; }

        /// <summary>
        /// Gets or sets the Advance Recall Period
        /// </summary>
        public AdvanceRecallPeriod AdvanceRecallPeriod { get; set; }

        /// <summary>
        /// Gets or sets the Days Before Due
        /// </summary>
        public int DaysBeforeDue { get; set; }

        /// <summary>
        /// Gets or sets the Past Due Grace Period
        /// </summary>
        public PastDueGracePeriod PastDueGracePeriod { get; set; }

        /// <summary>
        /// Gets or sets the Days After Due
        /// </summary>
        public int DaysAfterDue { get; set; }

        /// <summary>
        /// Gets or sets UsePeriodInReports
        /// </summary>
        public UsePeriodInReports UsePeriodInReports { get; set; }

        /// <summary>
        /// Gets or sets the Service Agreement Id
        /// </summary>
        public int? ServiceAgreementId { get; set; }

        /// <summary>
        /// Gets or sets the Service Pricing Id
        /// </summary>
        public int? ServicePricingId { get; set; }
        
        /// <summary>
        /// Gets or sets the Original Due Date Based On
        /// </summary>
        public OriginalDueDateBasedOn OriginalDueDateBasedOn { get; set; }

        /// <summary>
        /// Gets or sets the Next Service Based On
        /// </summary>
        public NextServiceBasedOn NextServiceBasedOn { get; set; }

        /// <summary>
        /// Gets or sets IsInserted
        /// </summary>
        public bool IsInserted { get; set; }

        /// <summary>
        /// Gets or sets Service Site Id
        /// </summary>
        public int? ServiceSiteId { get; set; }
        
        /// <summary>
        /// Gets or sets DateAdjustment
        /// </summary>
        public DateAdjustment DateAdjustment { get; set; }
    }
}
