/*
 * Describes a stored order item part and derives its prices on each read. TotalDiscount feeds both
 * PriceUtil.PartCalculation calls, and Subtotal is taken from TotalPrice. So changing Discount,
 * IsTaxable or either contract discount changes the inputs of all three derived values.
 */
using System;
using Sydabex.Core.Lib.PriceUtils;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders.ItemParts
{
    public class ServiceOrderItemPartView : IQueryView
    {
        public int ServiceOrderItemPartId { get; set; }

        public decimal Price { get; set; }

        public string Description { get; set; }

        public string Name { get; set; }

        public decimal? Quantity { get; set; }

        public decimal? Discount { get; set; }

        public decimal? DeliveryCharge { get; set; }

        public bool IsTaxable { get; set; }

        public decimal? TimeSpentInMinutes { get; set; }

        public bool IsHourlyPricing { get; set; }

        public int? CreatedById { get; set; }

        public string CreatedBy { get; set; }

        public int? UpdatedById { get; set; }

        public string UpdatedBy { get; set; }

        public DateTime? ChargeDate { get; set; }

        public decimal? ContractPartsDiscount { get; set; }

        public decimal? ContractRepairsDiscount { get; set; }

        /// <summary>
        /// A null Discount counts as 0, so TotalDiscount still includes any contract discount.
        /// </summary>
        public decimal? TotalDiscount =>
            Discount.GetValueOrDefault() + (IsTaxable ?
            ContractPartsDiscount.GetValueOrDefault() : ContractRepairsDiscount.GetValueOrDefault());

        public int CurrencyId { get; set; }

        /// <summary>
        /// Passes quantity, combined discount, unit price, minutes and the hourly flag to the
        /// shared calculator; unlike TotalPrice, it does not receive the delivery charge.
        /// </summary>
        public decimal? DiscountPrice => PriceUtil.PartCalculation.CalculateDiscountPrice(Quantity, TotalDiscount,
            Price, TimeSpentInMinutes, IsHourlyPricing);

        public decimal TotalPrice => PriceUtil.PartCalculation.CalculatePrice(Quantity,
            TotalDiscount, Price, DeliveryCharge, TimeSpentInMinutes, IsHourlyPricing);

        /// <summary>
        /// Removes the delivery charge from TotalPrice, with null treated as 0. For example,
        /// TotalPrice 110 with DeliveryCharge 10 gives 100.
        /// </summary>
        public decimal Subtotal => TotalPrice - DeliveryCharge.GetValueOrDefault();
    }
}
