using System;
using System.Collections.Generic;
using MeasurementCommon.Domain.Models.Assets;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Domain.Models.Orders
{
    /// <summary>
    /// One asset's work line within a service order. It owns the measurement batches and
    /// measurements for that asset.
    /// </summary>
    public class ServiceOrderItem : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
    {
        /// <summary>
        /// The type of service group performed
        /// </summary>
        public int? ServiceGroupId { get; set; }
        /// <summary>
        /// The status of work for a service order item
        /// </summary>
        public WorkStatus WorkStatus { get; set; }
        /// <summary>
        /// The custom work status
        /// </summary>
        public string CustomWorkStatus { get; set; }
        /// <summary>
        /// The ID number for use by InCal in relation to scheduling work.
        /// Only set when this service order item is part of a schedule.
        /// </summary>
        public int? OrderItemNumber { get; set; }
        /// <summary>
        /// Reference to the asset
        /// </summary>
        public int AssetServiceRecordId { get; set; }
        /// <summary>
        /// Reference to the service order
        /// </summary>
        public int ServiceOrderId { get; set; }
        /// <summary>
        /// The time when the service order was completed onsite
        /// </summary>
        public DateTime? CompletedOn { get; set; }
        /// <summary>
        /// The date the work item is inserted into the schedule when a finite file is
        /// imported.
        ///
        /// Normalized to UTC
        /// </summary>
        public DateTime? ReceivedOn { get; set; }
        /// <summary>
        /// Whether the item has been deleted
        /// </summary>
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Technician comments for the customer
        /// </summary>
        public string ServiceComments { get; set; }
        /// <summary>
        /// Who updated the service order item
        /// </summary>
        public int? UpdatedById { get; set; }
        /// <summary>
        /// Who updated the service order item
        /// </summary>
        public string UpdatedBy { get; set; }
        /// <summary>
        /// When was the service order item last updated
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }
        /// <summary>
        /// When was the service order item created
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }
        /// <summary>
        /// The time at which this order item was checked
        /// </summary>
        public DateTime? CheckedOn { get; set; }
        /// <summary>
        /// The name of the source that checked this order item.
        /// </summary>
        public string CheckedByName { get; set; }
        /// <summary>
        /// The id of the user that checked this order item
        /// </summary>
        public int? CheckedById { get; set; }
        /// <summary>
        /// Whether a calibration has been limited
        /// </summary>
        public bool IsLimited { get; set; }
        /// <summary>
        /// SQL Server row version token for optimistic concurrency tracking
        /// </summary>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Metadata for the entity. A summary of some fields useful when querying for log data.
        /// </summary>
        public string GetMetadata()
        {
            // Log summary "item number|order|asset record". OrderItemNumber is null outside a
            // schedule, giving a leading "|".
            return $"{OrderItemNumber}|{ServiceOrderId}|{AssetServiceRecordId}";
        }

        /// <summary>
        /// Navigation properties are virtual so they can be lazy loaded; they are null until
        /// loaded.
        /// </summary>
        public virtual ServiceOrder ServiceOrder { get; set; }
        /// <summary>
        /// The active asset record
        /// </summary>
        public virtual AssetServiceRecord AssetServiceRecord { get; set; }
        public virtual ICollection<MeasurementBatch> MeasurementBatches { get; set; }
        public virtual ICollection<Measurement> Measurements { get; set; }
    }
}
