using System;
using System.Collections.Generic;
using MeasurementCommon.Domain.Models.Clients;
using MeasurementCommon.Domain.Models.Companies;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Domain.Models.Orders
{
    /// <summary>
    /// Order header. DataVersion is the concurrency token, so updates must carry the row version
    /// that was last read.
    /// </summary>
    public class ServiceOrder : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata, IBillingAddress, IShippingAddress
    {
        /// <summary>
        /// Date and time of when the entity was inserted. UTC.
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Date and time of last entity modification. UTC.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// This is the SQL Row Version for optimistic concurrency tracking. Only specify
        /// when updating the entity.
        /// </summary>
        public byte[] DataVersion { get; set; }
        /// <summary>
        /// Internal sequential number. CustomOrderNumber is the client-facing reference used in the
        /// log metadata.
        /// </summary>
        public int ServiceOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }
        public ServiceOrderStatus OrderStatus { get; set; }
        public int? ShippingAddressId { get; set; }
        public int? BillingAddressId { get; set; }
        /// <summary>
        /// VendorId and VendorSiteId are optional; the navigation properties are null when they are
        /// unset or not loaded.
        /// </summary>
        public int? VendorId { get; set; }
        public int? VendorSiteId { get; set; }
        public virtual Site VendorSite { get; set; }
        public virtual ClientVendor ClientVendor { get; set; }
        public virtual ICollection<ServiceOrderItem> ServiceOrderItems { get; set; }

        /// <summary>
        /// Log summary "custom number|vendor". Null values print empty, so a missing vendor gives
        /// "ABC|".
        /// </summary>
        public string GetMetadata()
        {
            return string.Format("{0}|{1}", CustomOrderNumber, VendorId);
        }
    }
}
