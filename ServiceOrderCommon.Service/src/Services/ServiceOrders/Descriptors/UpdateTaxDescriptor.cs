/*
 * Immutable tax settings for one service order, with a check for whether they differ from the
 * order's current values.
 */
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors
{
    public sealed class UpdateTaxDescriptor
    {
        public UpdateTaxDescriptor(int serviceOrderId, bool isTaxExempt, decimal? taxRate, bool salesTaxOnPreDiscountPrice)
        {
            IsTaxExempt = isTaxExempt;
            SalesTaxOnPreDiscountPrice = salesTaxOnPreDiscountPrice;
            ServiceOrderId = serviceOrderId;
            TaxRate = taxRate;
        }


        public int ServiceOrderId { get; }
        public bool IsTaxExempt { get; }
        public decimal? TaxRate { get; }
        public bool SalesTaxOnPreDiscountPrice { get; }
        
        /// <summary>
        /// True when any of the three settings differs. Because TaxRate is nullable, a null TaxRate
        /// counts as differing from any non-null EffectiveTaxRate on the order.
        /// </summary>
        public bool TaxInfoChanged(ServiceOrder serviceOrder)
        {
            return serviceOrder.IsTaxExempt != IsTaxExempt
                   || serviceOrder.EffectiveTaxRate != TaxRate
                   || serviceOrder.TaxOnPreDiscountPrice != SalesTaxOnPreDiscountPrice;
        }
    }
}
