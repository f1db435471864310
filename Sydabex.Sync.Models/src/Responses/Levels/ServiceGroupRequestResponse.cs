/*
 * Describes one task of a service group: description, decimal time spent and price, an hourly flag
 * and an integer order. Nothing here computes the price from the time.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public class ServiceGroupRequestResponse : BaseResponse
    {
        public int ServiceGroupId { get; set; }
        public string TaskDescription { get; set; }
        public decimal TimeSpent { get; set; }
        public decimal Price { get; set; }
        public bool IsHourly { get; set; }
        public int TaskOrder { get; set; }
    }
}
