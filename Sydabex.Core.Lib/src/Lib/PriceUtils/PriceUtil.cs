using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Parts;

namespace Sydabex.Core.Lib.PriceUtils
{
    /// <summary>
    /// Price arithmetic of orders. Discounts of parts, repairs and tasks are percentages (0-100);
    /// order-level discounts and credits are amounts. Taxable parts are parts, the others repairs.
    /// </summary>
    public static class PriceUtil
    {
        private const decimal PercentDivisor = 100m;
        private const decimal MinutesPerHour = 60m;

        /// <summary>
        /// One part or repair line: quantity times unit price, or for hourly pricing the hours
        /// spent times the hourly price; less the discount percentage; plus the delivery charge.
        /// Missing numbers count as zero.
        /// </summary>
        public static class PartCalculation
        {
            public static decimal CalculatePrice(decimal? quantity, decimal? discount, decimal? price,
                decimal? deliveryCharge, decimal? timeSpentInMinutes, bool isHourlyPricing)
            {
                var amount = CalculateAmount(quantity, price, timeSpentInMinutes, isHourlyPricing);
                return amount - CalculateDiscountPrice(amount, discount) + deliveryCharge.GetValueOrDefault();
            }

            /// <summary>
            /// The amount the discount percentage takes off the line, delivery not included.
            /// </summary>
            public static decimal CalculateDiscountPrice(decimal? quantity, decimal? discount, decimal? price,
                decimal? timeSpentInMinutes, bool isHourlyPricing)
            {
                return CalculateDiscountPrice(CalculateAmount(quantity, price, timeSpentInMinutes, isHourlyPricing), discount);
            }

            /// <summary>
            /// The discount percentage that makes the free units free: 2 free of 8 units gives 25.
            /// No units, more free units than units, or a zero unit charge are handled as 0 and
            /// 100 percent at most.
            /// </summary>
            public static decimal CalculateDiscount(decimal quantity, decimal? freeUnits, decimal perUnitCharge)
            {
                if (quantity <= 0 || perUnitCharge == 0 || freeUnits.GetValueOrDefault() <= 0)
                {
                    return 0;
                }

                return System.Math.Min(freeUnits.Value, quantity) / quantity * PercentDivisor;
            }

            internal static decimal CalculateAmount(decimal? quantity, decimal? price, decimal? timeSpentInMinutes, bool isHourlyPricing)
            {
                var units = isHourlyPricing
                    ? timeSpentInMinutes.GetValueOrDefault() / MinutesPerHour
                    : quantity.GetValueOrDefault();
                return units * price.GetValueOrDefault();
            }

            internal static decimal CalculateDiscountPrice(decimal amount, decimal? discount)
            {
                return amount * discount.GetValueOrDefault() / PercentDivisor;
            }
        }

        /// <summary>
        /// Sums of the parts totals that the order items hold; items without a total are skipped.
        /// </summary>
        public static class OrderServicePart
        {
            public static decimal? CalculateTotal(IEnumerable<decimal?> partTotals)
            {
                return partTotals.Sum();
            }

            public static decimal? CalculateTotalBeforeDiscount(IEnumerable<decimal?> partTotalsBeforeDiscount)
            {
                return partTotalsBeforeDiscount.Sum();
            }

            /// <summary>
            /// Delivery charges of the taxable parts, the ones the parts totals hold.
            /// </summary>
            public static decimal CalculateTotalDelivery(IEnumerable<ServiceOrderItemPartDeliveryView> views)
            {
                return views.Where(view => view.IsTaxable).Sum(view => view.DeliveryCharge.GetValueOrDefault());
            }
        }

        /// <summary>
        /// Part lines (taxable) of an order with the contract's parts discount added to their own.
        /// </summary>
        public static class OrderItemServicePart
        {
            public static decimal CalculateTotal(IEnumerable<ServiceOrderPartView> views)
            {
                return views.Where(view => view.IsTaxable)
                            .Sum(view => PartCalculation.CalculatePrice(view.Quantity,
                                view.Discount.GetValueOrDefault() + view.ContractPartsDiscount.GetValueOrDefault(),
                                view.Price, view.DeliveryCharge, view.TimeSpentInMinutes, view.IsHourlyPricing));
            }

            public static decimal CalculateTotalBeforeDiscount(IEnumerable<ServiceOrderPartView> views)
            {
                return views.Where(view => view.IsTaxable)
                            .Sum(view => PartCalculation.CalculatePrice(view.Quantity, null, view.Price,
                                view.DeliveryCharge, view.TimeSpentInMinutes, view.IsHourlyPricing));
            }

            /// <summary>
            /// What the discounts took off: the total before discount less the total.
            /// </summary>
            public static decimal CalculateTotalDiscount(decimal? total, decimal? totalBeforeDiscount)
            {
                return totalBeforeDiscount.GetValueOrDefault() - total.GetValueOrDefault();
            }

            /// <summary>
            /// The taxable parts base: delivery counts as service, so it stays in only where
            /// service is taxable.
            /// </summary>
            public static decimal? CalculateTotalWithoutDelivery(bool isServiceTaxable, decimal? totalParts, decimal deliveryTotal)
            {
                return isServiceTaxable ? totalParts : totalParts - deliveryTotal;
            }
        }

        /// <summary>
        /// Repair lines (not taxable) of an order with the contract's repairs discount added.
        /// </summary>
        public static class OrderItemServiceRepair
        {
            public static decimal CalculateTotal(IEnumerable<ServiceOrderPartView> views)
            {
                return views.Where(view => !view.IsTaxable)
                            .Sum(view => PartCalculation.CalculatePrice(view.Quantity,
                                view.Discount.GetValueOrDefault() + view.ContractRepairsDiscount.GetValueOrDefault(),
                                view.Price, view.DeliveryCharge, view.TimeSpentInMinutes, view.IsHourlyPricing));
            }
        }

        public static class OrderServiceRepair
        {
            public static decimal? CalculateTotal(IEnumerable<decimal?> repairTotals)
            {
                return repairTotals.Sum();
            }
        }

        public static class OrderServiceTask
        {
            public static decimal? CalculateTotal(IEnumerable<decimal?> serviceCharges)
            {
                return serviceCharges.Sum();
            }
        }

        /// <summary>
        /// Tasks of the order itself. Their time is kept in hours; the contract's service discount
        /// percentage is taken off each task.
        /// </summary>
        public static class OrderTask
        {
            public static decimal? CalculateTotal(IEnumerable<OrderTaskPriceView> tasks)
            {
                return tasks.Sum(task =>
                {
                    var charge = task.IsHourly ? task.Price * task.TimeSpent : task.Price;
                    return charge - charge * task.ContractDiscount.GetValueOrDefault() / PercentDivisor;
                });
            }
        }

        public static class OrderItemServiceTask
        {
            /// <summary>
            /// An hourly task charges its price per hour of the time spent (kept in minutes), any
            /// other task its price. Hourly without a time gives no charge (null).
            /// </summary>
            public static decimal? CalculateServiceCharge(bool isHourly, decimal? timeSpentInMinutes, decimal? price)
            {
                return isHourly ? price * timeSpentInMinutes / MinutesPerHour : price;
            }
        }

        public static class Order
        {
            /// <summary>
            /// Everything charged, less the discounts and credits; missing amounts count as zero.
            /// </summary>
            public static decimal? CalculateGrandTotal(decimal? taxAmount, decimal? shippingFee,
                decimal? partsTotalBeforeDiscount, decimal? repairsTotal, decimal? serviceTotal, decimal? lateFee,
                decimal? serviceDiscount, decimal? partsDiscountTotal, decimal? prepaidCredit, decimal? tradeInCredit,
                decimal? travelCharge)
            {
                return taxAmount.GetValueOrDefault()
                       + shippingFee.GetValueOrDefault()
                       + partsTotalBeforeDiscount.GetValueOrDefault()
                       + repairsTotal.GetValueOrDefault()
                       + serviceTotal.GetValueOrDefault()
                       + lateFee.GetValueOrDefault()
                       + travelCharge.GetValueOrDefault()
                       - serviceDiscount.GetValueOrDefault()
                       - partsDiscountTotal.GetValueOrDefault()
                       - prepaidCredit.GetValueOrDefault()
                       - tradeInCredit.GetValueOrDefault();
            }

            /// <summary>
            /// The tax rate is a percentage of the taxable total. Tax exempt orders pay none;
            /// without a total or a rate there is no tax amount (null).
            /// </summary>
            public static decimal? CalculateTax(bool isTaxExempt, decimal? taxableTotal, decimal? taxRate)
            {
                if (isTaxExempt)
                {
                    return 0;
                }

                return taxableTotal * taxRate / PercentDivisor;
            }

            public static decimal? RemainingBalance(decimal? grandTotal, decimal? paidAmount)
            {
                return grandTotal - paidAmount.GetValueOrDefault();
            }
        }
    }
}
