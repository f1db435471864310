/*
 * Holds the base pricing criteria: provider company, currency, a reference date and an optional
 * vendor site.
 */
using System;

namespace Sydabex.Core.Shared.Filters.Client
{
    public class ServicePricingFilter
    {
        public int ProviderCompanyId { get; set; }
        public int CurrencyId { get; set; }
        public DateTime Today { get; set; }
        public int? VendorSiteId { get; set; }
    }
}
