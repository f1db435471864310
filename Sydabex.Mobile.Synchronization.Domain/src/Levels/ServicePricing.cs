/*
 * A company's named pricing in one currency, with optional parts and repair discount percents. It
 * has default, annual, deleted and all-sites flags and required activation and expiration dates. A
 * null percent means no discount value is stored.
 */
using Sydabex.Core.Entity;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    public class ServicePricing : BaseEntity
    {
        public string PricingName { get; set; }

        public decimal? PartsDiscountPercent { get; set; }

        public decimal? RepairDiscountPercent { get; set; }

        public int CurrencyId { get; set; }

        public int CompanyId { get; set; }

        public bool IsDefault { get; set; }

        public DateTime ActivationDate { get; set; }

        public DateTime ExpirationDate { get; set; }

        public bool IsAnnual { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsAllSites { get; set; }
    }
}
