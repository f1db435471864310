/*
 * Describes a part or charge line on a service order, optionally tied to one item, with pricing,
 * quantity, discount, tax and time fields, creator and updater details, a charge date and a source
 * string.
 */
using System;

namespace Sydabex.Sync.Models.Post.ServiceOrders
{
    public sealed class ServiceOrderItemPart : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        /// <summary>
        /// ServiceOrderItemId is nullable, so a part can belong to the order alone, while
        /// ServiceOrderId reads 0 when unset.
        /// </summary>
        public int?     ServiceOrderItemId      { get; set; }
        public int      ServiceOrderId          { get; set; }
        public int?     ProductId               { get; set; }
        public decimal  Price                   { get; set; }
        public string   Description             { get; set; }
        public string   Name                    { get; set; }
        public string   UnitName                { get; set; }
        /// <summary>
        /// Quantity is a nullable decimal but FreeQuantity is a nullable int, and Price is
        /// non-nullable; no line total is computed here.
        /// </summary>
        public decimal? Quantity                { get; set; }
        public decimal? Discount                { get; set; }
        public decimal? DeliveryCharge          { get; set; }
        public bool     IsTaxable               { get; set; }
        public decimal? TimeSpentInMinutes      { get; set; }
        public bool     IsHourlyPricing         { get; set; }
        public int?     FreeQuantity            { get; set; }
        
        /*hidden*/
        public byte[] DataVersion               { get; set; }

        /*source*/
        public int?     CreatedById             { get; set; }
        public string   CreatedBy               { get; set; }

        /*source*/
        public int?     UpdatedById             { get; set; }
        public string   UpdatedBy               { get; set; }

        /*hidden*/
        public DateTime? ChargeDate             { get; set; }
        public DateTime UpdatedOnUtc            { get; set; }

        /*source*/
        public string   Source                  { get; set; }
    }
}
