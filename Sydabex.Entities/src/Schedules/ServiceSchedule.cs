/*
 * Defines a named service schedule owned by a company, optionally tied to a client-vendor and to a
 * service agreement item. Its segments hold the recurrence and service details. The class also
 * collects the asset assignments and categories that use the schedule.
 */
using Sydabex.Core.Entity;
using System.Collections.Generic;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Price;

namespace Sydabex.Entities.Schedules
{
    public class ServiceSchedule : BaseEntity
    {
        public int CompanyId { get; set; }

        public int? ClientVendorId { get; set; }

        public string ScheduleName { get; set; }

        /// <summary>
        /// IsDeleted and IsInserted are plain flags. This class does not act on them, so any
        /// filtering on deletion happens in the queries that read it.
        /// </summary>
        public bool IsDeleted { get; set; }

        public bool IsInserted { get; set; }

        /// <summary>
        /// Nullable. When it is unset, ServiceAgreementItem is null.
        /// </summary>
        public int? ServiceAgreementItemId { get; set; }

        public virtual Company Company { get; set; }
        public virtual ServiceAgreementItem ServiceAgreementItem { get; set; }

        public virtual ICollection<ServiceScheduleSegment> ServiceScheduleSegments { get; set; }

        public virtual ICollection<AssetServiceSchedule> AssetServiceSchedules { get; set; }

        public virtual ICollection<ScheduleCategory> ScheduleCategories { get; set; }
    }
}
