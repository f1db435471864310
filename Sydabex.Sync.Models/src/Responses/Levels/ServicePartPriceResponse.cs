/*
 * Gives an optional price for one product within one service pricing list.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ServicePartPriceResponse : BaseResponse
    {
        public int ServicePricingId { get; set; }
        public int ProductId { get; set; }
        public decimal? Price { get; set; }
    }
}
