/*
 * Collects the input for adding a part charge to a service order, optionally tied to one item
 * through the nullable item id, with quantity, price, discounts, delivery, time spent and charge
 * date. SetCreator fills both creator fields in one call.
 */
namespace Sydabex.Services.Descriptors.OrderItemPart
{
    public class AddOrderItemPartDescriptor
    {
        public int ServiceOrderId { get; set; }
        public int? ServiceOrderItemId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsTaxable { get; set; }
        public bool IsHourlyPricing { get; set; }
        public decimal? Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal? Discount { get; set; }
        public decimal? DeliveryCharge { get; set; }
        public decimal? TimeSpentInMinutes { get; set; }
        public System.DateTime? ChargeDate { get; set; }
        public int CreatedById { get; set; }
        public string CreatedBy { get; set; }
        public decimal? ContractPartsDiscount { get; set; }
        public decimal? ContractRepairsDiscount { get; set; }

        /// <summary>
        /// Writes the creator id and display name together so the pair cannot drift apart,
        /// overwriting any values already present.
        /// </summary>
        public void SetCreator(int employeeId, string employeeAliasFullName)
        {
            CreatedById = employeeId;
            CreatedBy = employeeAliasFullName;
        }
    }
}
