/*
 * Prices one service task within a pricing list, optionally per service type, as flat or hourly,
 * with an attribute name.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ServiceTaskPriceResponse : BaseResponse
    {
        public int ServicePricingId { get; set; }
        public int ServiceTaskId { get; set; }
        public int? ServiceTypeId { get; set; }
        public bool IsHourly { get; set; }
        public decimal? Price { get; set; }
        public string AttributeName { get; set; }
    }
}
