/*
 * Lists a product as a part of a service group, with a decimal quantity and an IsItemCharge flag.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Levels
{
    public class ServiceGroupPart : BaseEntity
    {
        public int ServiceGroupId { get; set; }

        public int ProductId { get; set; }

        /// <summary>
        /// Decimal, so a part may be counted in fractions; nothing here rejects zero or negative
        /// values.
        /// </summary>
        public decimal Quantity { get; set; }

        public bool IsItemCharge { get; set; }

        public virtual ServiceGroup ServiceGroup { get; set; }

        public virtual Products.Product Product { get; set; }
    }
}
