/*
 * Describes a part or charge on a service order: its links to the order, an optional item and
 * product, price, names, quantity, discount, delivery charge, tax and hourly-pricing flags, time
 * spent, free quantity, creator and updater, charge date and source. The type holds data only and
 * computes no totals.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Orders
{
    public sealed class ServiceOrderItemPartResponse : BaseResponse
    {
        /// <summary>
        /// Nullable while ServiceOrderId is not, so a part can belong to an order without belonging
        /// to an item.
        /// </summary>
        public int?     ServiceOrderItemId { get; set; }

        public int      ServiceOrderId { get; set; }

        public int?     ProductId { get; set; }

        /// <summary>
        /// Price is non-nullable, so an unset price reads as zero, whereas Quantity, Discount and
        /// DeliveryCharge below stay null when unset.
        /// </summary>
        public decimal  Price { get; set; }
        
        public string   Description { get; set; }
        
        public string   Name { get; set; }

        public string   UnitName { get; set; }
        
        public decimal? Quantity { get; set; }
        
        public decimal? Discount { get; set; }
        
        public decimal? DeliveryCharge { get; set; }
        
        public bool     IsTaxable { get; set; }

        public decimal? TimeSpentInMinutes { get; set; }

        public bool     IsHourlyPricing { get; set; }

        public int?     FreeQuantity { get; set; }
        
        public byte[]   DataVersion { get; set; }
        
        public int?     CreatedById { get; set; }

        public string   CreatedBy { get; set; }

        public int?     UpdatedById { get; set; }

        public string   UpdatedBy { get; set; }

        public DateTime? ChargeDate { get; set; }

        public string   Source { get; set; }
    }
}
