/*
 * Carries one service charge price: a fixed amount, a per-unit amount and a free-unit count, tied
 * to a pricing and a charge by integer ids.
 */
namespace Sydabex.Sync.Models.Responses.Orders
{
    public sealed class ServiceChargePriceResponse : BaseResponse
    {
        public decimal  FixedCharge { get; set; }

        public decimal  PerUnitCharge { get; set; }

        public int      FreeUnits { get; set; }
        
        public int      ServicePricingId { get; set; }

        public int      ServiceChargeId { get; set; }
    }
}
