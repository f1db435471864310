/*
 * Holds a part or charge on a service order, optionally tied to one of its items, with price,
 * quantity, discount, delivery charge, tax flag and hourly timing. CreateOrderPart builds an
 * order-level part, and GetMetadata keys it by name, order and item.
 */
using System;
using Sydabex.Core.Entities;

namespace ServiceOrderCommon.Domain.Models.Orders
{
    public class ServiceOrderItemPart : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
    {
        /// <summary>
        /// Nullable, so a part can belong to the order without being linked to any item.
        /// </summary>
        public int? ServiceOrderItemId { get; set; }
        public int ServiceOrderId { get; set; }
        public int? ProductId { get; set; }

        public decimal Price { get; set; }   
        public string Description { get; set; }
        public string Name { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? Discount { get; set; }
        public decimal? DeliveryCharge { get; set; }
        public bool IsTaxable { get; set; }

        public decimal? TimeSpentInMinutes { get; set; }

        public bool IsHourlyPricing { get; set; }
        
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public byte[] DataVersion { get; set; }

        public int? CreatedById { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? ChargeDate { get; set; }

        public virtual ServiceOrderItem ServiceOrderItem { get; set; }
        public virtual ServiceOrder ServiceOrder { get; set; }

        public string GetMetadata()
        {
            // A null item id formats as empty, so an order-level part yields a key such as
            // Fuse|120| .
            return string.Format("{0}|{1}|{2}", Name, ServiceOrderId, ServiceOrderItemId);
        }

        public static ServiceOrderItemPart CreateOrderPart(int serviceOrderId, int? productId, string name, string description, decimal price, decimal? discount, decimal? quantity, bool isTaxable,
            DateTime? chargeDate, int? createdById, string createdBy)
        {
            // Only the order id is set as a key, so ServiceOrderItemId, DeliveryCharge and
            // TimeSpentInMinutes stay null and IsHourlyPricing stays false.
            return new ServiceOrderItemPart
            {
                ServiceOrderId = serviceOrderId,
                ProductId = productId,
                Name = name,
                Description = description,
                Price = price,
                Discount = discount,
                Quantity = quantity,
                IsTaxable = isTaxable,
                ChargeDate = chargeDate,
                CreatedById = createdById,
                CreatedBy = createdBy,
            };
        }
    }
}
