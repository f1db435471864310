/*
 * Reporting-side view of a service order: its order numbers, desired date, optional client vendor
 * and its items, each of which points back here through its ServiceOrderId.
 */
using Sydabex.Core.Entity;
using System;
using System.Collections.Generic;

namespace Sydabex.Mobile.Reporting.Domain.Models.Orders
{
    /// <summary>
    /// A service order; VendorId points at its client vendor.
    /// </summary>
    public class ServiceOrder : BaseEntity
    {
        public int ServiceOrderNumber { get; set; }

        public string CustomOrderNumber { get; set; }

        public DateTime? DesiredDate { get; set; }

        /// <summary>
        /// Nullable, so an order may have no client vendor at all.
        /// </summary>
        public int? VendorId { get; set; }

        public virtual ClientVendor ClientVendor { get; set; }

        public virtual ICollection<ServiceOrderItem> ServiceOrderItems { get; set; }
    }
}
