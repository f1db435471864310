/*
 * Price for one attribute value of a service task price, referenced by id; Price may be null.
 */
namespace ServiceOrderCommon.Domain.Models.Pricing
{
    public class ServiceTaskPriceAttribute : BaseServiceOrderCommonEntity<int>
    {
        public int ServiceTaskPriceId { get; set; }
        public string AttributeValue { get; set; }
        public decimal? Price { get; set; }
    }
}
