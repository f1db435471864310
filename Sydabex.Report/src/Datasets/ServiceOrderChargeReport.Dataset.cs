/*
 * Describes one charge on a service order and works out its subtotal from quantity, discount,
 * price, fixed charge and time through the shared price utility.
 */
using Sydabex.Core.Lib.PriceUtils;
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public sealed class ServiceOrderChargeReport
    {
        public int ServiceOrderId { get; set; }
        public string? Description { get; set; }
        public string? Name { get; set; }
        public string? UnitName { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? Discount { get; set; }

        [Obsolete("Don't use it anymore")]
        public decimal? DeliveryCharge { get; set; }

        public decimal? FixedCharge { get; set; }
        public decimal Price { get; set; }
        public string? CreatedBy { get; set; }
        public DateTime? ChargeDate { get; set; }
        /// <summary>
        /// Recomputed on every read, so a change to any input shows at once. DeliveryCharge is not
        /// passed to the calculation.
        /// </summary>
        public decimal? Subtotal => PriceUtil.PartCalculation.CalculatePrice(this.Quantity, this.Discount, this.Price, this.FixedCharge, this.TimeSpentInMinutes, this.IsHourlyPricing);
        public bool IsTaxable { get; set; }
        public decimal? TimeSpentInMinutes { get; set; }
        public bool IsHourlyPricing { get; set; }
    }
}
