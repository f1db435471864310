namespace Sydabex.Mobile.Synchronization.Domain.Models.Sites
{
    using System.Collections.Generic;

    using Sydabex.Core.Entity;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
    using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
    using Sydabex.Mobile.Synchronization.Domain.Models.Standards;

    /// <summary>
    /// Site
    /// </summary>
    public class Site : BaseEntity 
    {
        /// <summary>
        /// Gets or sets the Site Name to be used for reporting 
        /// </summary>
        public string SiteName { get; set; }

        /// <summary>
        /// Gets or sets the CompanyId
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets ShippingAddress Id
        /// </summary>
        public int? ShippingAddressId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether shipping is inherited from up the tree
        /// </summary>
        public bool ShippingInherited { get; set; }

        /// <summary>
        /// Gets or sets BillingAddress Id
        /// </summary>
        public int? BillingAddressId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Billing is inherited from up the tree
        /// </summary>
        public bool BillingInherited { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this site is a Science Facility. Labs typically are science facilities.
        /// </summary>
        public bool IsScienceFacility { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this site is a Service Center
        /// </summary>
        public bool IsServiceCenter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this site is an Inventory Storage
        /// </summary>
        public bool IsInventoryStorage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this site is a Production site
        /// </summary>
        public bool IsProduction { get; set; }

        /// <summary>
        /// Gets or sets the federal number such as a fda number or another company specific identification number
        /// </summary>
        public string FederalNumber { get; set; }

        /// <summary>
        /// Gets or sets the Time Zone Id
        /// </summary>
        public string TimeZoneId { get; set; }

        /// <summary>
        /// Gets or sets the Time Zone Offset Minutes
        /// </summary>
        public int TimeZoneOffsetMinutes { get; set; }

        /// <summary>
        /// Gets or sets the Site Code
        /// </summary>
        public string SiteCode { get; set; }

        /// <summary>
        /// Gets or sets the Assets At This Site
        /// </summary>
        public virtual ICollection<Asset> Assets { get; set; }
        
        /// <summary>
        /// Gets or sets ShippingAddress
        /// </summary>
        public virtual Address ShippingAddress { get; set; }

        /// <summary>
        /// Gets or sets BillingAddress
        /// </summary>
        public virtual Address BillingAddress { get; set; }
    }
}
