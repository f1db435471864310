/*
 * Attaches a charge to a service group by integer ids, with a decimal quantity so fractions fit.
 * ChargeCombination takes the enum's zero value when unset.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Levels
{
    public class ServiceGroupChargeResponse : BaseResponse
    {
        public int ServiceChargeId { get; set; }
        public int ServiceGroupId { get; set; }
        public decimal Quantity { get; set; }
        public ChargeCombination ChargeCombination { get; set; }
    }
}
