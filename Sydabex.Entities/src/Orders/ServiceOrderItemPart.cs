/*
 * Represents a chargeable part or product line on a service order, optionally narrowed to one item
 * of that order. It holds price, quantity, discount, delivery charge, a tax flag, hourly pricing,
 * a free quantity, and creator and updater stamps. CreateOrderPart builds an order-level line, and
 * GetDeleteInfo supplies delete-log text from the type name.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Entities;
using Sydabex.Database.Interfaces;

namespace Sydabex.Entities.Orders
{
	
	public class ServiceOrderItemPart : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded, IUpdatedOnUtc
	{

		#region Constructors
		public ServiceOrderItemPart()
		{
		}
		#endregion

		#region Interface Implementations
		// IDataVersion Implementation
		public byte[] DataVersion { get; set; }
		
		// ILocallyAdded Implementation
		public bool IsLocallyAdded { get; set; }
		#endregion
		
		#region Properties
		/// <summary>
		/// Nullable while ServiceOrderId is required, so a part always belongs to an order but need
		/// not belong to one of its items.
		/// </summary>
		public int? ServiceOrderItemId { get; set; }

		public int ServiceOrderId { get; set; }

		public decimal Price { get; set; }

		public string Description { get; set; }

		public string Name { get; set; }

		public string UnitName { get; set; }

		public decimal? Quantity { get; set; }

		public decimal? Discount { get; set; }
		
		public decimal? DeliveryCharge { get; set; }

		public bool IsTaxable { get; set; }

		public decimal? TimeSpentInMinutes { get; set; }

		public bool IsHourlyPricing { get; set; }

		/// <summary>
		/// FreeQuantity is a whole number, unlike Quantity, which is decimal.
		/// </summary>
		public int? FreeQuantity { get; set; }

		public int? CreatedById { get; set; }

		public string CreatedBy { get; set; }

		public int? UpdatedById { get; set; }

		public string UpdatedBy { get; set; }

		public DateTime UpdatedOnUtc { get; set; }

		public DateTime CreatedOnUtc { get; set; }

		public int? ProductId { get; set; }

		public DateTime? ChargeDate { get; set; }		

		public string Source { get; set; }

		#endregion
		
		#region Navigation Properties

		public virtual ServiceOrderItem ServiceOrderItem { get; set; }

		public virtual ServiceOrder ServiceOrder { get; set; }

		#endregion
		
		#region ILogDeleted Implementation

		public string GetDeleteInfo()
		{
			return this.ComposeDeletionInfo("ServiceOrderItemPart");
		}

		#endregion

		/// <summary>
		/// Creates a line attached only to the order, so ServiceOrderItemId stays null. UnitName,
		/// DeliveryCharge, the hourly fields, FreeQuantity, Source, the updater stamps and both UTC
		/// timestamps keep their defaults. Discount and quantity pass through as given, including
		/// null.
		/// </summary>
		public static ServiceOrderItemPart CreateOrderPart(
			int serviceOrderId,
			int? productId,
			string name,
			string description,
			decimal price,
			decimal? discount,
			decimal? quantity,
			bool isTaxable,
			DateTime? chargeDate,
			int? createdById,
			string createdBy)
		{
			var orderPart = new ServiceOrderItemPart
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


			return orderPart;
		}
	}
}
