namespace Sydabex.Core.Lib.Models.ServiceTaskPrices
{
    /// <summary>
    /// A service task priced through an asset service tag ("using add" option price) under a service pricing.
    /// </summary>
    public class ServiceTaskPriceServiceTagView
    {
        public int? ServiceLevelId { get; set; }
        public int? ServiceOptionId { get; set; }
        public int TaggedAssetServiceTypeId { get; set; }
        public int ServiceTaskId { get; set; }
        public int ServiceTaskPricingId { get; set; }
        public string ServiceTag { get; set; }
        public int ServiceTaskPriceId { get; set; }
        public decimal? ServiceTaskPrice { get; set; }
        public bool? IsHourly { get; set; }
    }
}
