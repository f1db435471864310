/*
 * Price of one service task under a pricing record, optionally narrowed to a service type, with an
 * IsHourly flag and an attribute name; Price is nullable, so a row may exist without an amount.
 */
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;

namespace ServiceOrderCommon.Domain.Models.Pricing
{
    public class ServiceTaskPrice : BaseServiceOrderCommonEntity<int>
    {
        public int ServicePricingId { get; set; }
        public virtual ServicePricing ServicePricing { get; set; }
        public int ServiceTaskId { get; set; }
        public virtual ServiceTask ServiceTask { get; set; }
        public int? ServiceTypeId { get; set; }
        public virtual ServiceType ServiceType { get; set; }
        public bool IsHourly { get; set; }
        public decimal? Price { get; set; }
        public string AttributeName { get; set; }
    }
}
