/*
 * Input for adding a part charge directly to a service order, with no item id. Compared with the
 * item-level add input, it also carries a free quantity and a unit name. Its creator and updater
 * ids are nullable and are set directly by the caller, since there is no helper method.
 */
namespace Sydabex.Services.Descriptors.Orders.OrderParts
{
    public sealed class AddOrderPartDescriptor
    {
        public int ServiceOrderId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsTaxable { get; set; }
        public bool IsHourlyPricing { get; set; }
        public decimal? Quantity { get; set; }
        /// <summary>
        /// Whole-number count, unlike the decimal Quantity beside it.
        /// </summary>
        public int? FreeQuantity { get; set; }
        public decimal Price { get; set; }
        public decimal? Discount { get; set; }
        public decimal? DeliveryCharge { get; set; }
        public decimal? TimeSpentInMinutes { get; set; }
        public string UnitName { get; set; }
        public int? CreatedById { get; set; }
        public string CreatedBy { get; set; }
        public int? UpdatedById { get; set; }
        public string UpdatedBy { get; set; }
        public System.DateTime? ChargeDate { get; set; }
        public decimal? ContractPartsDiscount { get; set; }
        public decimal? ContractRepairsDiscount { get; set; }
    }
}
