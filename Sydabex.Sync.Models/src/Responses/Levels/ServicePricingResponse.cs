using System;

namespace Sydabex.Sync.Models.Responses.Levels
{
    /// <summary>
    /// Price list header; its site links come in ServicePricingSiteResponse records.
    /// </summary>
    public sealed class ServicePricingResponse : BaseResponse
    {
        /// <summary>
        /// Gets or sets name of the list.
        /// </summary>
        public string PricingName { get; set; }


        /// <summary>
        /// Both discounts are nullable decimals, so null means no discount is set.
        /// </summary>
        public decimal? PartsDiscountPercent { get; set; }

        public decimal? RepairDiscountPercent { get; set; }


        /// <summary>
        /// La currency inyectada del backend.
        /// </summary>
        public int CurrencyId { get; set; }

        public int CompanyId { get; set; }


        public bool IsDefault { get; set; }


        /// <summary>
        /// Activation and expiration are plain DateTime values with no stated time zone.
        /// </summary>
        public DateTime ActivationDate { get; set; }

        /// <summary>
        /// Gets or sets when the list will expire.
        /// </summary>
        public DateTime ExpirationDate { get; set; }


        public bool IsAnnual { get; set; }

        /// <summary>
        /// When true the list covers all sites, not only its site links.
        /// </summary>
        public bool IsAllSites { get; set; }

        /// <summary>
        /// Soft delete flag, so deleted lists still sync.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
