/*
 * Joins one ServiceCharge to one ServicePricing and stores the amounts for that pair: a fixed
 * charge, a per-unit charge and a whole number of free units.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Orders
{
    public class ServiceChargePrice : BaseEntity
    {
        public decimal FixedCharge { get; set; }
        public decimal PerUnitCharge { get; set; }
        public int FreeUnits { get; set; }


        public int ServicePricingId { get; set; }
        public int ServiceChargeId { get; set; }


        
        public virtual Sydabex.Entities.Levels.ServicePricing ServicePricing { get; set; }

        public virtual ServiceCharge ServiceCharge { get; set; }
    }
}
