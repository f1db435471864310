/*
 * Reporting-side row for a part or charge, tied to an order and optionally to one of its lines,
 * with the pricing inputs a report reads.
 */
using Sydabex.Core.Entity;
using System;

namespace Sydabex.Mobile.Reporting.Domain.Models.Orders
{
    /// <summary>
    /// A part or charge; with no ServiceOrderItemId it is a charge on the order itself.
    /// </summary>
    public class ServiceOrderItemPart : BaseEntity
    {
        public int ServiceOrderId { get; set; }

        public int? ServiceOrderItemId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string UnitName { get; set; }

        public decimal Price { get; set; }

        /// <summary>
        /// Price is required, but Quantity, Discount and DeliveryCharge are nullable, so readers
        /// must handle missing values.
        /// </summary>
        public decimal? Quantity { get; set; }

        public decimal? Discount { get; set; }

        public decimal? DeliveryCharge { get; set; }

        public bool IsTaxable { get; set; }

        public decimal? TimeSpentInMinutes { get; set; }

        public bool IsHourlyPricing { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? ChargeDate { get; set; }
    }
}
