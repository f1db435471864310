/*
 * Links one site id to a service pricing record by id.
 */
namespace ServiceOrderCommon.Domain.Models.Pricing
{
    public class ServicePricingSite : BaseServiceOrderCommonEntity<int>
    {
        public int ServicePricingId { get; set; }
        public int SiteId { get; set; }
    }
}
