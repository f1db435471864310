/*
 * Collects the input for changing an existing part charge on a service order item, identified by
 * both item and part ids. Unlike the add input, ChargeDate is required here. UpsertUpdater stamps
 * who made the change.
 */
using System;

namespace Sydabex.Services.Descriptors.OrderItemPart
{
    public class UpdateOrderItemPartDescriptor
    {
        public int ServiceOrderItemId { get; set; }
        public int ServiceOrderItemPartId { get; set; }
        public decimal Price { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? Discount { get; set; }
        public decimal? DeliveryCharge { get; set; }
        public bool IsTaxable { get; set; }
        public decimal? TimeSpentInMinutes { get; set; }
        public bool IsHourlyPricing { get; set; }
        /// <summary>
        /// Non-nullable, so an update always carries a charge date; an unset value stays
        /// DateTime.MinValue.
        /// </summary>
        public DateTime ChargeDate { get; set; }
        public int UpdatedById { get; set; }
        public string UpdatedBy { get; set; }
        public decimal? ContractPartsDiscount { get; set; }
        public decimal? ContractRepairsDiscount { get; set; }

        /// <summary>
        /// Overwrites both updater fields at once, so the id and name always come from the same
        /// employee.
        /// </summary>
        public void UpsertUpdater(int employeeId, string employeeAliasFullName)
        {
            UpdatedById = employeeId;
            UpdatedBy = employeeAliasFullName;
        }
    }
}
