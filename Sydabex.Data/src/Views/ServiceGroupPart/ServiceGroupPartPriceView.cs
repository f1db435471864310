/*
 * Holds a service group part with its price and maps it to a new order item part.
 */
using Sydabex.Entities.Orders;
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.ServiceGroupPart
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public class ServiceGroupPartPriceView
    {
        public int ServiceGroupPartId { get; set; }

        public int ProductId { get; set; }

        public decimal? Price { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public decimal? Quantity { get; set; }

        public decimal? Discount { get; set; }

        public bool IsTaxable { get; set; }

        public bool IsItemCharge { get; set; }

        /// <summary>
        /// Copies product, name, description and quantity; a null Price becomes zero, Discount
        /// comes from partsDiscount rather than this view's Discount, and IsTaxable and
        /// IsItemCharge are not copied.
        /// </summary>
        public ServiceOrderItemPart CreateServiceOrderPart(int orderId,
            int? orderItemId,
            decimal? partsDiscount)
        {
            return new ServiceOrderItemPart
            {
                ServiceOrderId = orderId,
                ServiceOrderItemId = orderItemId,
                ProductId = ProductId,
                Description = Description,
                Name = Name,
                Price = Price.GetValueOrDefault(),
                Quantity = Quantity,
                Discount = partsDiscount
            };
        }
    }
}
