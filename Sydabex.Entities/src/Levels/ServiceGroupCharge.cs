/*
 * Attaches one service charge to one service group, with a quantity and a ChargeCombination
 * setting.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Entities.Levels
{
    public class ServiceGroupCharge : BaseEntity
    {
        public int ServiceChargeId { get; set; }

        public int ServiceGroupId { get; set; }

        /// <summary>
        /// Decimal, so fractional quantities such as 1.5 are allowed; no sign or range check is
        /// made here.
        /// </summary>
        public decimal Quantity { get; set; }

        public ChargeCombination ChargeCombination { get; set; }

        public virtual Orders.ServiceCharge ServiceCharge { get; set; }

        public virtual ServiceGroup ServiceGroup { get; set; }
    }
}
