using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Parts
{
    /// <summary>
    /// A part charged on the order itself (not on an item), with the columns needed to price it.
    /// </summary>
    public class ServiceOrderPartView
    {
        public int Id { get; set; }
        public int ServiceOrderId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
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
    }
}
