/*
 * Maps order item part descriptors onto ServiceOrderItemPart entities: UpdateFrom overwrites an
 * existing part's editable fields, and CreateOrderItemPartFrom builds a new part.
 */
using Sydabex.Entities.Orders;
using Sydabex.Services.Descriptors.OrderItemPart;

namespace Sydabex.Services.Extensions
{
    internal static class OrderItemPartExtension
    {
        /// <summary>
        /// Copies pricing, quantity, text, charge date and the updater; ServiceOrderId,
        /// ServiceOrderItemId and the Created fields keep their old values, so this method never
        /// moves a part to another item.
        /// </summary>
        public static void UpdateFrom(this ServiceOrderItemPart soip, UpdateOrderItemPartDescriptor descriptor)
        {
            soip.TimeSpentInMinutes = descriptor.TimeSpentInMinutes;
            soip.DeliveryCharge = descriptor.DeliveryCharge;
            soip.Description = descriptor.Description;
            soip.Discount = descriptor.Discount;
            soip.IsHourlyPricing = descriptor.IsHourlyPricing;
            soip.IsTaxable = descriptor.IsTaxable;
            soip.Name = descriptor.Name;
            soip.Price = descriptor.Price;
            soip.Quantity = descriptor.Quantity;
            soip.ChargeDate = descriptor.ChargeDate;
            soip.UpdatedById = descriptor.UpdatedById;
            soip.UpdatedBy = descriptor.UpdatedBy;
        }

        /// <summary>
        /// Not an extension method, so it is called as
        /// OrderItemPartExtension.CreateOrderItemPartFrom; it sets the order and item ids and the
        /// Created fields, but none of the Updated fields.
        /// </summary>
        public static ServiceOrderItemPart CreateOrderItemPartFrom(AddOrderItemPartDescriptor descriptor)
        {
            return new ServiceOrderItemPart
            {
                ServiceOrderId = descriptor.ServiceOrderId,
                ServiceOrderItemId = descriptor.ServiceOrderItemId,
                TimeSpentInMinutes = descriptor.TimeSpentInMinutes,
                DeliveryCharge = descriptor.DeliveryCharge,
                Description = descriptor.Description,
                Discount = descriptor.Discount,
                IsHourlyPricing = descriptor.IsHourlyPricing,
                IsTaxable = descriptor.IsTaxable,
                Name = descriptor.Name,
                Price = descriptor.Price,
                Quantity = descriptor.Quantity,
                ChargeDate = descriptor.ChargeDate,
                CreatedById = descriptor.CreatedById,
                CreatedBy = descriptor.CreatedBy
            };
        }
    }
}
