/*
 * Pairs a standard with a product by their integer ids.
 */
namespace Sydabex.Sync.Models.Responses.Standards
{
    public sealed class ProductStandardResponse : BaseResponse
    {
        public int  StandardId { get; set; }

        public int  ProductId { get; set; }
    }
}
