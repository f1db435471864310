/*
 * Links a client id to a service pricing record, with a navigation property for loading that
 * pricing.
 */
namespace ServiceOrderCommon.Domain.Models.Pricing
{
    public class ClientServicePricing : BaseServiceOrderCommonEntity<int>
    {
        public int ServicePricingId { get; set; }
        public virtual ServicePricing ServicePricing { get; set; }
        public int ClientId { get; set; }
    }
}
