using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;

namespace Sydabex.Entities.Sites
{
    /// <summary>
    /// Represents a service call site for a client or vendor.
    /// Each site has one billing address and can have one or more shipping addresses.
    /// </summary>
    /// <remarks>
    /// Based on analysis of the legacy system:
    /// - Maps to dbo.LOCATION table where LOCATION_UID identifies individual service call sites
    /// - Replaces UDT_LOCATION which intermixed service site and address functionality
    /// - Multiple UDT_LOCATION records can share the same LOCATION_UID with different addresses
    /// - Currently single address support, multiple addresses planned for future
    /// </remarks>
    public class Site : BaseEntity
    {
        /// <summary>
        /// Gets or sets the name of the service site.
        /// </summary>
        /// <remarks>
        /// This is the human-readable name for the site.
        /// Maps to LOCATION.NAME in legacy system.
        /// This name can be changed independently of the site identifier.
        /// </remarks>
        public string SiteName { get; set; }

        /// <summary>
        /// Gets or sets the company ID that owns this service site.
        /// </summary>
        /// <remarks>
        /// Foreign key reference to the Company entity.
        /// Maps to LOCATION.CLIENT_UID in legacy system.
        /// </remarks>
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the shipping address associated with this site.
        /// </summary>
        /// <remarks>
        /// Maps to LOCATION.ADDRESS_UID in legacy system.
        /// </remarks>
        public int? ShippingAddressId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the shipping address is inherited from company defaults.
        /// </summary>
        /// <remarks>
        /// Maps to LOCATION.USE_DEFAULT_SHIPPING_ADDRESS_ID in legacy system.
        /// If true, this site uses the company's default shipping address.
        /// </remarks>
        public bool ShippingInherited { get; set; }

        /// <summary>
        /// Gets or sets the billing address associated with this site.
        /// </summary>
        /// <remarks>
        /// Maps to LOCATION.BILLING_ADDRESS_UID in legacy system.
        /// </remarks>
        public int? BillingAddressId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the billing address is inherited from company defaults.
        /// </summary>
        /// <remarks>
        /// Maps to LOCATION.USE_DEFAULT_BILLING_ADDRESS_ID in legacy system.
        /// If true, this site uses the company's default billing address.
        /// </remarks>
        public bool BillingInherited { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this site is a scientific/metrology facility.
        /// </summary>
        /// <remarks>
        /// Maps to LOCATION.SCIENCE_FACILITY in legacy system.
        /// At least one of IsScienceFacility or IsServiceCenter must be true.
        /// </remarks>
        public bool IsScienceFacility { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this site is a service center.
        /// </summary>
        /// <remarks>
        /// Maps to LOCATION.SERVICE_CENTER in legacy system.
        /// At least one of IsScienceFacility or IsServiceCenter must be true.
        /// </remarks>
        public bool IsServiceCenter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this site is a storage site only (disables the Service Center role).
        /// </summary>
        /// <remarks>
        /// Maps to LOCATION.INVENTORY_ONLY in legacy system.
        /// </remarks>
        public bool IsInventoryStorage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this site is a production facility.
        /// </summary>
        /// <remarks>
        /// Disables all site roles (Science, Service Center, Storage).
        /// Persisted as LOCATION.INVENTORY_ONLY = 2 (first usage).
        /// </remarks>
        public bool IsProduction { get; set; }

        /// <summary>
        /// Gets or sets the federal number or identifier for the site.
        /// </summary>
        /// <remarks>
        /// Maps to LOCATION.FCIL_NO in legacy system.
        /// </remarks>
        public string FederalNumber { get; set; }

        /// <summary>
        /// Gets or sets the time zone identifier (e.g. "America/New_York").
        /// Stores the IANA time zone key for this site.
        /// </summary>
        /// <remarks>
        /// Maps to LOCATION.TIME_ZONE_CODE in legacy system.
        /// </remarks>
        public string TimeZoneId { get; set; }

        /// <summary>
        /// Gets or sets the UTC offset in minutes for the site.
        /// This is derived from the TimeZoneId and can be used for quick lookups without needing to resolve the time zone details.
        /// </summary>
        public int TimeZoneOffsetMinutes { get; set; }

        /// <summary>
        /// Short code for the site, stored apart from SiteName and the numeric key.
        /// </summary>
        public string SiteCode { get; set; }

        /// <summary>
        /// Gets or sets the shipping address navigation property.
        /// </summary>
        /// <remarks>
        /// Navigation property for the associated shipping address if not inherited from company.
        /// </remarks>
        public virtual Address ShippingAddress { get; set; }

        /// <summary>
        /// Gets or sets the billing address navigation property.
        /// </summary>
        /// <remarks>
        /// Navigation property for the associated billing address.
        /// </remarks>
        public virtual Address BillingAddress { get; set; }

        /// <summary>
        /// Gets or sets the company that owns this site.
        /// </summary>
        /// <remarks>
        /// Navigation property for the company that owns this service site.
        /// </remarks>
        public virtual Company Company { get; set; }

        /// <summary>
        /// Gets or sets the collection of environments within this site.
        /// </summary>
        /// <remarks>
        /// Navigation property for one-to-many relationship to Environment entities.
        /// Each site can have multiple environments (rooms) such as 'Room A', 'Room B', etc.
        /// </remarks>
        public virtual ICollection<Environment> Environments { get; set; }
        /// <summary>
        /// Uncertainty budgets scoped to this site; a budget with a null SiteId is not in this
        /// list.
        /// </summary>
        public virtual ICollection<UncertaintyBudget> UncertaintyBudgets { get; set; }

        /// <summary>
        /// Gets or sets the collection of assets currently at this site.
        /// </summary>
        /// <remarks>
        /// Navigation property tracking which assets are physically located at this service call site.
        /// Each asset has a CurrentSiteId that references this site for current location tracking.
        /// </remarks>
        public virtual ICollection<Sydabex.Entities.Assets.Asset> Assets { get; set; }

        /// <summary>
        /// Client-vendor representative associations for this site.
        /// </summary>
        public virtual ICollection<Sydabex.Entities.Companies.ClientVendor> RepresentativeClientVendors { get; set; }

        /// <summary>
        /// Gets or sets the collection of service orders associated with this site.
        /// </summary>
        /// <remarks>
        /// Navigation property for the collection of service orders that are associated with this service site.
        /// </remarks>
        public virtual ICollection<Sydabex.Entities.Orders.ServiceOrder> ServiceOrders { get; set; }
    }
}
