using System;
using Sydabex.Core.Helpers;
using Sydabex.Core.Entity;using Sydabex.Database.Interfaces;
using Sydabex.Core.Entities;




namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrderItemPart
    /// </summary>
    public class ServiceOrderItemPart : BaseEntity, IDataVersion, ILogDeleted , ILocallyAdded
    {
        /// <summary>
        /// Gets or sets the service order item identifier.
        /// </summary>
        /// <value>The service order item identifier.</value>
        public int? ServiceOrderItemId { get; set; }

        /// <summary>
        /// Gets or sets the service order identifier.
        /// </summary>
        /// <value>The service order identifier.</value>
        public int ServiceOrderId { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>The price.</value>
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the unit of measurement.
        /// </summary>
        /// <value>The name of the unit of measurement.</value>
        public string UnitName { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>The quantity.</value>
        public decimal? Quantity { get; set; }

        /// <summary>
        /// Gets or sets the discount.
        /// </summary>
        /// <value>The discount.</value>
        public decimal? Discount { get; set; }

        /// <summary>
        /// Gets or sets the delivery charge.
        /// </summary>
        /// <value>The delivery charge.</value>
        public decimal? DeliveryCharge { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is taxable.
        /// </summary>
        /// <value><c>true</c> if this instance is taxable; otherwise, <c>false</c>.</value>
        public bool IsTaxable { get; set; }


        /// <summary>
        /// Gets or sets the data version.
        /// </summary>
        /// <value>The data version.</value>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Gets or sets the time spent.
        /// </summary>
        /// <value>The time spent.</value>
        public decimal? TimeSpentInMinutes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hourly pricing].
        /// </summary>
        /// <value><c>true</c> if [hourly pricing]; otherwise, <c>false</c>.</value>
        public bool IsHourlyPricing { get; set; }

        /// <summary>
        /// Gets or sets the free quantity.
        /// </summary>
        /// <value>The free quantity.</value>
        public int? FreeQuantity { get; set; }

        /// <summary>
        /// Returns true if the entity exists locally only and hasn't been submitted to the server yet
        /// </summary>
        public bool IsLocallyAdded { get; set; }

        /// <summary>
        /// Gets or sets the created by identifier.
        /// </summary>
        /// <value>The created by identifier.</value>
        public int? CreatedById { get; set; }

        /// <summary>
        /// Gets or sets the name of the created by.
        /// </summary>
        /// <value>The name of the created by.</value>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the updated by identifier.
        /// </summary>
        /// <value>The updated by identifier.</value>
        public int? UpdatedById { get; set; }

        /// <summary>
        /// Gets or sets the updated by.
        /// </summary>
        /// <value>The updated by.</value>
        public string UpdatedBy { get; set; }

        /// <summary>
        /// Gets or sets the charge date.
        /// </summary>
        /// <value>The charge date.</value>
        public DateTime? ChargeDate { get; set; }

        /// <summary>
        /// Gets or sets the updated on UTC.
        /// </summary>
        /// <value>The updated on UTC.</value>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        public string Source { get; set; }

        /// <summary>
        /// Gets or sets the service order.
        /// </summary>
        /// <value>The service order.</value>
        public virtual ServiceOrder ServiceOrder { get; set; }

        /// <summary>
        /// Gets or sets the service order item.
        /// </summary>
        /// <value>The service order item.</value>
        public virtual ServiceOrderItem ServiceOrderItem { get; set; }

        /// <summary>
        /// Deletion description for a part line. ServiceOrderId is required on a part, while
        /// ServiceOrderItemId is optional, so a part may belong to the order without belonging to
        /// any item.
        /// </summary>
        public string GetDeleteInfo()
        {
            // nameof ties the label to the type name, so a rename needs no matching string edit.
            return ComposeDeletionInfo(nameof(ServiceOrderItemPart));
        }
    }
}
