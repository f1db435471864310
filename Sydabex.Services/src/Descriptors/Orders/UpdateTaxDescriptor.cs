/*
 * Carries read-only tax settings for one service order, set only in the constructor, and compares
 * them with a loaded ServiceOrder to tell whether any setting differs.
 */
using Sydabex.Entities.Orders;

namespace Sydabex.Services.Descriptors.Orders
{
    public sealed class UpdateTaxDescriptor
    {
        public int ServiceOrderId { get; }
        public bool IsTaxExempt { get; }
        public decimal? TaxRate { get; }
        public bool SalesTaxOnPreDiscountPrice { get; }

        public UpdateTaxDescriptor(int serviceOrderId, bool isTaxExempt, decimal? taxRate, bool salesTaxOnPreDiscountPrice)
        {
            IsTaxExempt = isTaxExempt;
            SalesTaxOnPreDiscountPrice = salesTaxOnPreDiscountPrice;
            ServiceOrderId = serviceOrderId;
            TaxRate = taxRate;
        }

        /// <summary>
        /// Returns true when exemption, rate or the pre-discount flag differ. The rate uses lifted
        /// decimal? equality against EffectiveTaxRate, so null matches null, but null against 0
        /// counts as changed. A null serviceOrder throws.
        /// </summary>
        public bool TaxInfoChanged(ServiceOrder serviceOrder)
        {
            return !(serviceOrder.IsTaxExempt == this.IsTaxExempt
                && serviceOrder.EffectiveTaxRate == this.TaxRate
                && serviceOrder.TaxOnPreDiscountPrice == this.SalesTaxOnPreDiscountPrice);
        }
    }
}
