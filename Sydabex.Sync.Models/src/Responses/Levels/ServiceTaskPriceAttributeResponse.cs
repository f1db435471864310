/*
 * Gives an optional price for one attribute value of a service task price.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public class ServiceTaskPriceAttributeResponse : BaseResponse
    {
        public int ServiceTaskPriceId { get; set; }
        public string AttributeValue { get; set; }
        public decimal? Price { get; set; }
    }
}
