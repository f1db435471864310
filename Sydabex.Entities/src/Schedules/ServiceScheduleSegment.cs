/*
 * Describes one segment of a service schedule: its naming and document references, recurrence
 * settings, and keys to the group, level, department, site, agreement, standards and pricing. It
 * also covers recall and grace periods and the rules for due dates. Each segment belongs to one
 * ServiceSchedule through ServiceScheduleId. The segment can point to other segments by Id through
 * OnFailSegmentId and OnSegmentId. It also collects its options, assigned employees, forecasts and
 * the orders generated from it.
 */
using Sydabex.Core.Entity;
using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;
using System.Collections.Generic;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Orders;
using Sydabex.Entities.Price;
using Sydabex.Entities.Products;
using Sydabex.Entities.Sites;

namespace Sydabex.Entities.Schedules
{
    public class ServiceScheduleSegment : BaseEntity
    {
        public string SegmentName { get; set; }

        public int ServiceScheduleId { get; set; }

        /// <summary>
        /// Key of another segment. No navigation is declared, so following it needs a lookup by Id.
        /// </summary>
        public int? OnFailSegmentId { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentSection { get; set; }

        /// <summary>
        /// Nullable, so a segment with no value has no defined position among its siblings.
        /// </summary>
        public int? DisplayOrder { get; set; }

        public string ServiceNotes { get; set; }

        public string TaskNotes { get; set; }

        public ScheduleInterval ServiceInterval { get; set; }

        public IntervalCycle IntervalCycle { get; set; }

        /// <summary>
        /// Non-nullable int, so an unset length reads as 0. Nothing here checks the range.
        /// </summary>
        public int IntervalLength { get; set; }

        public DayOfMonth OnDay { get; set; }

        public Months OnMonth { get; set; }

        /// <summary>
        /// Uses System.DayOfWeek, a single day, while ExcludedWeekDays and OnWeekDays use the
        /// project's WeekDays enum.
        /// </summary>
        public DayOfWeek WeekdayOfMonth { get; set; }

        public WeekDays ExcludedWeekDays { get; set; }

        public ScheduleSkipDirection SkipDirection { get; set; }

        /// <summary>
        /// Another segment key, like OnFailSegmentId, that nothing here resolves to an entity.
        /// </summary>
        public int? OnSegmentId { get; set; }

        public WeekDays OnWeekDays { get; set; }

        // ── Scalar FK ID columns — made explicit so EF can resolve OrderGenerationProjectionDao queries ──
        // (navigation-only properties generate optional joins that might silently fail on legacy data)

        public int? ServiceGroupId { get; set; }

        public int? ServiceLevelId { get; set; }

        public int? DepartmentId { get; set; }

        public int? ServiceSiteId { get; set; }

        public int? DepartmentEmployeeId { get; set; }

        /// <summary>
        /// Pairs with the ServiceAgreement navigation and is the key matched by
        /// ServiceAgreement.ScheduleSegments.
        /// </summary>
        public int? ServiceAgreementId { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsInserted { get; set; }

        public bool LockedByVendor { get; set; }

        /// <summary>
        /// ServiceSchedule also has a ClientVendorId. Nothing here keeps the two values the same.
        /// </summary>
        public int? ClientVendorId { get; set; }

        /// <summary>
        /// AsFoundStandardGroupId and AsLeftStandardGroupId are scalar keys only, with no
        /// navigation properties.
        /// </summary>
        public int? AsFoundStandardGroupId { get; set; }

        public int? AsLeftStandardGroupId { get; set; }

        public AdvanceRecallPeriod AdvanceRecallPeriod { get; set; }

        /// <summary>
        /// Non-nullable, so it reads as 0 days when unset. DaysAfterDue behaves the same way.
        /// </summary>
        public int DaysBeforeDue { get; set; }

        public PastDueGracePeriod PastDueGracePeriod { get; set; }

        public int DaysAfterDue { get; set; }

        /// <summary>
        /// Pairs with the ServicePricing navigation below. When null, that navigation is null too.
        /// </summary>
        public int? ServicePricingId { get; set; }

        public OriginalDueDateBasedOn OriginalDueDateBasedOn { get; set; }

        public NextServiceBasedOn NextServiceBasedOn { get; set; }

        public DateAdjustment DateAdjustment { get; set; }

        public UsePeriodInReports UsePeriodInReports { get; set; }

        public virtual ServicePricing ServicePricing { get; set; }

        public virtual ServiceSchedule ServiceSchedule { get; set; }

        public virtual ServiceAgreement ServiceAgreement { get; set; }

        public virtual ICollection<ServiceScheduleOption> ServiceScheduleOptions { get; set; }

        public virtual ICollection<ServiceOrder> GeneratedOrders { get; set; }

        public virtual ICollection<SegmentEmployee> SegmentEmployees { get; set; }

        public virtual ICollection<AssetServiceForecast> AssetServiceForecasts { get; set; }

        /// <summary>
        /// Navigation for ServiceSiteId. The name ServiceSite plus Id gives that key, even though
        /// the type is Site.
        /// </summary>
        public virtual Site ServiceSite { get; set; }
    }
}
