/*
 * Stores one employee's place in a company: a customer id with copied name, email and phone
 * fields, subscription and office contacts, lock and deleted flags, and client and vendor
 * signature images. DataVersion and UpdatedOnUtc serve IDataVersion and IUpdatedOnUtc. Navigation
 * collections reach its service orders and assignments, SOPs, measurements and batches, assets,
 * departments through EmployeeDepartment, and schedule segments.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Orders;
using Sydabex.Entities.Schedules;
using Sydabex.Entities.Sites;
using System;
using System.Collections.Generic;

namespace Sydabex.Entities.Companies
{
    public class Employee : BaseEntity, IDataVersion, IUpdatedOnUtc
    {

        #region Properties

        /// <summary>
        /// A bare id with no navigation property here; the customer name and contact fields beside
        /// it are stored on this row.
        /// </summary>
        public int CustomerId { get; set; }
        public string CustomerFirstName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerEmail { get; set; }
        public string CustomerPhone { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// Nullable, so an employee need not belong to a station; no Station navigation property is
        /// declared here.
        /// </summary>
        public int? StationId { get; set; }
        public string SubscriptionEmail { get; set; }
        public string SubscriptionPhone { get; set; }
        public string OfficePhone { get; set; }
        public bool IsLocked { get; set; }
        public string ImageUrl { get; set; }
        public string Alias { get; set; }
        public string Title { get; set; }
        public bool IsDeleted { get; set; }
        public byte[] ClientSignature { get; set; }
        public byte[] VendorSignature { get; set; }
        public byte[] DataVersion { get; set; }
        /// <summary>
        /// A stored value; nothing in this class sets it when other fields change.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Company is the single company named by CompanyId, while Companies, further down, is a
        /// separate collection of Company rows.
        /// </summary>
        public virtual Company Company { get; set; }
        public virtual ICollection<ServiceOrder> ServiceOrders { get; set; }
        public virtual ICollection<ClientVendor> RepresentativeClientVendors { get; set; }
        public virtual ICollection<Site> RepresentativeSites { get; set; }
        public virtual ICollection<EmployeeDepartment> EmployeeDepartments { get; set; }
        public virtual ICollection<ServiceOrderAssignment> ServiceOrderAssignments { get; set; }
        public virtual ICollection<Sop> Sops { get; set; }
        public virtual ICollection<Company> Companies { get; set; }
        public virtual ICollection<Measurement> Measurements { get; set; }
        public virtual ICollection<Asset> Assets { get; set; }
        public virtual ICollection<MeasurementBatch> MeasurementBatches { get; set; }
        public virtual ICollection<SegmentEmployee> SegmentEmployees { get; set; }

        #endregion
    }
}
