using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Orders;
using Sydabex.Entities.Price;

namespace Sydabex.Entities.Levels
{
    /// <summary>
    /// Represents a ServicePricing entity that holds the corresponding costs for parameters associated to this service pricing for all service levels the pricing apply
    /// </summary>
    public class ServicePricing : BaseEntity
    {
        /// <summary>
        /// Represents the pricing name
        /// </summary>
        public string PricingName { get; set; }

        /// <summary>
        /// Represents the pricing discount percentage for parts
        /// </summary>
        public decimal? PartsDiscountPercent { get; set; }

        /// <summary>
        /// Represents the pricing discount percentage for repair time
        /// </summary>
        public decimal? RepairDiscountPercent { get; set; }
        
        /// <summary>
        /// The foreign key to currency (every service priing has a currency it is based on)
        /// </summary>
        public int CurrencyId { get; set; }

        /// <summary>
        /// The foreign key to the company the pricing belongs to
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Determines if this service pricing is the default service pricing of the company
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Determines the pricing activarion date
        /// </summary>
        public DateTime ActivationDate { get; set; }

        /// <summary>
        /// Determines the pricing expiration date
        /// </summary>
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Determines if the pricing is annual
        /// </summary>
        public bool IsAnnual { get; set; }

        /// <summary>
        /// Determines the service pricing is deleted and it is not longer useful to the system features
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Represents if this pricing must be used for all the sites
        /// </summary>
        public bool IsAllSites { get; set; }

        /// <summary>
        /// The related currency navigation property
        /// </summary>
        public virtual Currency Currency { get; set; }

        /// <summary>
        /// The related company navigation property
        /// </summary>
        public virtual Company Company { get; set; }

        /// <summary>
        /// The related collection of service level task prices
        /// </summary>
        public virtual ICollection<ServiceTaskPrice> ServiceItemPrices { get; set; }

        /// <summary>
        /// The related collection of service charge prices
        /// </summary>
        public virtual ICollection<ServiceChargePrice> ServiceChargePrices { get; set; }

        /// <summary>
        /// The related collection of client service pricing
        /// </summary>
        public virtual ICollection<ClientServicePricing> ClientServicePricings { get; set; }
    }
}
