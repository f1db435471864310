using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Parts
{
    /// <summary>
    /// Delivery charge of one part, on an item or on the order, with the item flags that decide whether it counts.
    /// </summary>
    public class ServiceOrderItemPartDeliveryView
    {
        public int Id { get; set; }
        public int ServiceOrderId { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        public string UnitName { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? Discount { get; set; }
        public decimal? DeliveryCharge { get; set; }
        public decimal? TimeSpentInMinutes { get; set; }
        public bool IsHourlyPricing { get; set; }
        public bool IsTaxable { get; set; }
        public int? ProductId { get; set; }
        public decimal? ContractPartsDiscount { get; set; }
        public decimal? ContractRepairsDiscount { get; set; }
        public WorkStatus WorkStatus { get; set; }
        public bool IsDeleted { get; set; }
        public bool OverridePartsTotal { get; set; }
    }
}
