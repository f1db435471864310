/*
 * Records one part charge on a service order. ServiceOrderId is required, while ServiceOrderItemId
 * is nullable, so a part may carry no item id. Price, quantity, discount and delivery charge are
 * stored as given, and no line total is computed here.
 */
using System;

namespace Sydabex.Sync.Models.Put.Orders
{
    public sealed class ServiceOrderItemPart : PutBase
    {
        public int? ServiceOrderItemId { get; set; }
        public int ServiceOrderId { get; set; }
        public int? ProductId { get; set; }
        public decimal Price { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string UnitName { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? Discount { get; set; }
        public decimal? DeliveryCharge { get; set; }
        public bool IsTaxable { get; set; }
        public decimal? TimeSpentInMinutes { get; set; }
        public bool IsHourlyPricing { get; set; }
        /// <summary>
        /// FreeQuantity is a nullable int while Quantity is a nullable decimal, so Quantity can
        /// hold fractions and FreeQuantity only whole numbers.
        /// </summary>
        public int? FreeQuantity { get; set; }
        public int? CreatedById { get; set; }
        public string CreatedBy { get; set; }
        public int? UpdatedById { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? ChargeDate { get; set; }
        public string Source { get; set; }
    }
}
