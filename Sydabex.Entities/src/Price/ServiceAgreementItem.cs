/*
 * Prices one entry of a service agreement. The entry can target a service group, a service level,
 * an asset or a product through four nullable ids. It carries optional sale, list and contract
 * prices, an hourly flag, a unit count, a service pricing link and agreement options.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Products;
using Sydabex.Entities.Sites;
using System;
using System.Collections.Generic;

namespace Sydabex.Entities.Price
{
    public class ServiceAgreementItem : BaseEntity
    {
        /// <summary>
        /// The agreement id is required, while the four target ids may all be null; nothing here
        /// checks that exactly one is set.
        /// </summary>
        public int ServiceAgreementId { get; set; }

        /// <summary>
        /// Added at ServiceGroup Level
        /// </summary>
        public int? ServiceGroupId { get; set; }
        /// <summary>
        /// Added at ServiceLevel Level
        /// </summary>
        public int? ServiceLevelId { get; set; }

        /// <summary>
        /// Added at Asset level
        /// </summary>
        public int? AssetId { get; set; }
        /// <summary>
        /// Added at products level
        /// </summary>
        public int? ProductId { get; set; }

        public decimal? SalePrice { get; set; }

        public decimal? ListPrice { get; set; }

        /// <summary>
        /// All three prices are nullable, so an entry may carry any subset of them; nothing here
        /// picks which one applies.
        /// </summary>
        public  decimal? ContractPrice { get; set; }

        public bool HourlyPrice { get; set; }


        public int? NumberOfUnits { get; set; }

        /// <summary>
        /// Relation to the ServicePricing
        /// </summary>
        public int? ServicePricingId { get; set; }


        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public string ServiceDescription { get; set; }





        public virtual Asset Asset { get; set; }
        public virtual Product Product { get; set; }
        public virtual ServiceAgreement ServiceAgreement { get; set; }
        public virtual ServiceGroup ServiceGroup { get; set; }
        public virtual ServiceLevel ServiceLevel { get; set; }
        public virtual ServicePricing ServicePricing { get; set; }
        public virtual ICollection<ServiceAgreementOption> ServiceAgreementOptions { get; set; }
    }
}
