namespace Sydabex.Sync.Models.Responses.Levels
{
    /// <summary>
    /// Price of a level's or option's task under a service pricing, by price type.
    /// </summary>
    public class ServiceOptionPriceResponse : BaseResponse
    {
        public int ServicePricingId { get; set; }
        public int? ServiceLevelId { get; set; }
        public int? ServiceOptionId { get; set; }
        public int ServiceTaskId { get; set; }
        public int PriceType { get; set; }
    }
}
