/*
 * Links one service pricing id to one site id.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ServicePricingSiteResponse : BaseResponse
    {
        public int ServicePricingId { get; set; }
        public int SiteId { get; set; }
    }
}
