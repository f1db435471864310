/*
 * A part from a service group template, with its product details and price, plus two factories
 * that turn it into a ServiceOrderItemPart.
 */
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Views.ServiceOrderTemplate
{
    public sealed class ServicePartView
    {
        public int ServiceGroupPartId { get; set; }
        public int ProductId { get; set; }
        public string PartNumber { get; set; }
        public string Manufacturer { get; set; }
        public string ProductDescription { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Builds an order-level part with no item id. The description comes from
        /// ProductDescription. ServiceGroupPartId, ProductId, PartNumber and Manufacturer are not
        /// copied.
        /// </summary>
        public ServiceOrderItemPart CreateServiceOrderPart(int orderId) =>
            new ServiceOrderItemPart
            {
                ServiceOrderId = orderId,
                Description = ProductDescription,
                Name = Name,
                Price = Price,
                Quantity = Quantity
            };

        /// <summary>
        /// Same copy as CreateServiceOrderPart, but it also sets ServiceOrderItemId, so the part
        /// belongs to one item of the order.
        /// </summary>
        public ServiceOrderItemPart CreateServiceOrderItemPart(int orderId, int orderItemId) =>
           new ServiceOrderItemPart
           {
               ServiceOrderId = orderId,
               ServiceOrderItemId = orderItemId,
               Description = ProductDescription,
               Name = Name,
               Price = Price,
               Quantity = Quantity
           };
    }
}
