/*
 * Lists a product in a service group with a decimal quantity, so fractional amounts fit, and an
 * item-charge flag.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public class ServiceGroupPartResponse : BaseResponse
    {
        public int ServiceGroupId { get; set; }
        public int ProductId { get; set; }
        public decimal Quantity { get; set; }
        public bool IsItemCharge { get; set; }
    }
}
