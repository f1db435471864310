namespace Sydabex.Mobile.Synchronization.Domain.Models.Price
{
    using System;
    using System.Collections.Generic;

    using Sydabex.Core.Entity;
    using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

    /// <summary>
    /// Service Agreement Item
    /// </summary>
    public class ServiceAgreementItem : BaseEntity
    {
        /// <summary>
        /// Gets or sets the ServiceAgreementId
        /// </summary>
        public int ServiceAgreementId { get; set; }

        /// <summary>
        /// Gets or sets the Service Group 
        /// </summary>
        public int? ServiceGroupId { get; set; }

        /// <summary>
        /// Gets or sets the Service Level
        /// </summary>
        public int? ServiceLevelId { get; set; }

        /// <summary>
        /// Gets or sets AssetId
        /// </summary>
        public int? AssetId { get; set; }

        /// <summary>
        /// Gets or sets the Product Id 
        /// </summary>
        public int? ProductId { get; set; }

        /// <summary>
        /// Gets or sets the Sale Price
        /// </summary>
        public decimal? SalePrice { get; set; }

        /// <summary>
        /// Gets or sets the List Price
        /// </summary>
        public decimal? ListPrice { get; set; }

        /// <summary>
        /// Gets or sets the Contract Price
        /// </summary>
        public decimal? ContractPrice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this price is per hour
        /// </summary>
        public bool HourlyPrice { get; set; }

        /// <summary>
        /// Gets or sets NumberOfUnits covered by contract
        /// </summary>
        public int? NumberOfUnits { get; set; }

        /// <summary>
        /// Gets or sets ServicePricing Id
        /// </summary>
        public int? ServicePricingId { get; set; }
        
        /// <summary>
        /// Gets or sets CreatedOn Utc
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets UpdatedOn Utc
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }
    }
}
