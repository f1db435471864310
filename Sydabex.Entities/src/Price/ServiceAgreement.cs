/*
 * Describes a service agreement: its type, status, validity dates, PO numbers, and optional links
 * to a client-vendor and a service contract. It also holds its agreement items and the schedule
 * segments that reference it. The class has no behaviour, so any rules across its fields are
 * enforced outside it.
 */
using Sydabex.Core.Entity;
using System;
using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Schedules;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Orders;

namespace Sydabex.Entities.Price
{
    /// <summary>
    /// Represents a service agreement setup in the system.
    /// </summary>
    public class ServiceAgreement : BaseEntity
    {
        public AgreementType AgreementType { get; set; }

        public ServiceAgreementStatus Status { get; set; }

        /// <summary>
        /// Nothing here checks that EffectiveDate comes before ExpirationDate. Both are
        /// non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime EffectiveDate { get; set; }

        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Nullable, so an agreement may have no client-vendor, and ClientVendor is then null.
        /// ServiceContractId follows the same pattern.
        /// </summary>
        public int? ClientVendorId { get; set; }

        public string PoNumber { get; set; }

        public string SecondaryPoNumber { get; set; }

        public int? ServiceContractId { get; set; }

        // Navigation properties
        public virtual ClientVendor ClientVendor { get; set; }

        public virtual ServiceContract ServiceContract { get; set; }
        public virtual ICollection<ServiceAgreementItem> ServiceAgreementItems { get; set; }

        /// <summary>
        /// Inverse of ServiceScheduleSegment.ServiceAgreement, matched through the segment's
        /// nullable ServiceAgreementId.
        /// </summary>
        public virtual ICollection<ServiceScheduleSegment> ScheduleSegments { get; set; }
    }
}
