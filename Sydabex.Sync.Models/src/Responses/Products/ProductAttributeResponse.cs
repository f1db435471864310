/*
 * Stores one attribute value, as a string, for a product by id pair.
 */
namespace Sydabex.Sync.Models.Responses.Products
{
    public sealed class ProductAttributeResponse : BaseResponse
    {
        public int      ProductId { get; set; }
        
        public int      AttributeId { get; set; }
        
        public string   Value { get; set; }
    }
}
