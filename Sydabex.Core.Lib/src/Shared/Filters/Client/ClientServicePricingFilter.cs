/*
 * Extends the shared pricing criteria with a client vendor id and gives a factory that sets all
 * five of its fields from arguments.
 */
using System;

namespace Sydabex.Core.Shared.Filters.Client
{
    public class ClientServicePricingFilter : ServicePricingFilter
    {
        public int ClientVendorId { get; set; }

        /// <summary>
        /// No argument is checked, and a null vendorSiteId leaves VendorSiteId null, meaning no
        /// site was chosen.
        /// </summary>
        public static ClientServicePricingFilter Create(int clientVendorId, int providerCompanyId, int currencyId,
            DateTime today, int? vendorSiteId)
        {
            return new ClientServicePricingFilter
            {
                ClientVendorId = clientVendorId,
                CurrencyId = currencyId,
                ProviderCompanyId = providerCompanyId,
                Today = today,
                VendorSiteId = vendorSiteId,
            };
        }
    }
}
