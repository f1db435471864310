/*
 * Pairs two integer ids, a pricing id and a client id, with no other data.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ClientServicePricingResponse : BaseResponse
    {
        public int ServicePricingId { get; set; }
        public int ClientId { get; set; }
    }
}
