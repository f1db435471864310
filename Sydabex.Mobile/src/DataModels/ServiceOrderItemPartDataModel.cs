/*
 * Holds one part or labor line of a service order item. Its discount, discounted price and totals
 * are worked out on every read by the shared part-price calculation. Nothing is cached, so
 * changing any stored field changes each derived value at once.
 */
using System;
using Sydabex.Core.Lib.PriceUtils;

namespace Sydabex.Mobile.DataModels
{
    /// <summary>
    /// One part or labor line of a service order item, with its prices worked out as the parts
    /// list shows them.
    /// </summary>
    public class ServiceOrderItemPartDataModel
    {
        public int ServiceOrderItemPartId { get; set; }

        public decimal Price { get; set; }

        public string Description { get; set; }

        public string Name { get; set; }

        public decimal? Quantity { get; set; }

        /// <summary>
        /// This line discount is added to a contract discount to form TotalDiscount.
        /// </summary>
        public decimal? Discount { get; set; }

        public decimal? DeliveryCharge { get; set; }

        public bool IsTaxable { get; set; }

        public decimal? TimeSpentInMinutes { get; set; }

        public bool IsHourlyPricing { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? ChargeDate { get; set; }

        public decimal? ContractPartsDiscount { get; set; }

        public decimal? ContractRepairsDiscount { get; set; }

        public int CurrencyId { get; set; }

        /// <summary>
        /// Taxable lines add the contract parts discount, and other lines add the contract repairs
        /// discount; nulls count as 0. For example, a Discount of 5 on a taxable line with a parts
        /// discount of 10 gives 15. The result is never null despite its type.
        /// </summary>
        public decimal? TotalDiscount =>
            Discount.GetValueOrDefault() + (IsTaxable ? ContractPartsDiscount.GetValueOrDefault() : ContractRepairsDiscount.GetValueOrDefault());

        /// <summary>
        /// Quantity, total discount, unit price, minutes and the hourly flag are all handed to the
        /// shared calculation.
        /// </summary>
        public decimal? DiscountPrice => PriceUtil.PartCalculation.CalculateDiscountPrice(Quantity, TotalDiscount,
            Price, TimeSpentInMinutes, IsHourlyPricing);

        public decimal TotalPrice => PriceUtil.PartCalculation.CalculatePrice(Quantity,
            TotalDiscount, Price, DeliveryCharge, TimeSpentInMinutes, IsHourlyPricing);

        /// <summary>
        /// Removes the delivery charge that the price calculation receives as an input; a null
        /// charge counts as 0. For example, a TotalPrice of 120 with a DeliveryCharge of 20 gives
        /// 100.
        /// </summary>
        public decimal Subtotal => TotalPrice - DeliveryCharge.GetValueOrDefault();
    }
}
