/*
 * Pricing criteria that add a client vendor id and an optional site id to the shared fields.
 */
using Sydabex.Core.Shared.Filters.Client;

namespace Sydabex.Data.Filters.Prices
{
    public class SiteClientServicePricingFilter : ServicePricingFilter
    {
        public int ClientVendorId { get; set; }
        public int? SiteId { get; set; }
    }
}
