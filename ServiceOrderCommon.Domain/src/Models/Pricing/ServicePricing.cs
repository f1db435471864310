/*
 * Company pricing record in one currency, bounded by activation and expiration dates, with
 * default, all-sites and soft-delete flags and the client links that point back to it through
 * ClientServicePricing.
 */
using System;
using System.Collections.Generic;

namespace ServiceOrderCommon.Domain.Models.Pricing
{
    public class ServicePricing : BaseServiceOrderCommonEntity<int>
    {
        public int CurrencyId { get; set; }
        public int CompanyId { get; set; }
        public bool IsDefault { get; set; }
        public bool IsAllSites { get; set; }
        public DateTime ActivationDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public bool IsDeleted { get; set; }
        public virtual ICollection<ClientServicePricing> ClientServicePricings { get; set; }
    }
}
