/*
 * Ties one order line to its order, to the asset service record it serves and to its measurement
 * batches, which BatchType splits into as-found and as-left readings.
 */
using Sydabex.Core.Entity;
using Sydabex.Mobile.Reporting.Domain.Models.Assets;
using Sydabex.Mobile.Reporting.Domain.Models.Measurements;
using System;
using System.Collections.Generic;

namespace Sydabex.Mobile.Reporting.Domain.Models.Orders
{
    /// <summary>
    /// A line of a service order, for one asset service record.
    /// </summary>
    public class ServiceOrderItem : BaseEntity
    {
        public string ServiceLevel { get; set; }

        public string ServiceLevelCode { get; set; }

        public int? OrderItemNumber { get; set; }

        public bool IsLimited { get; set; }

        public DateTime? CompletedOn { get; set; }

        public int ServiceOrderId { get; set; }

        /// <summary>
        /// Required key, so every line belongs to one asset service record, while a record can list
        /// several lines through its ServiceOrderItems.
        /// </summary>
        public int AssetServiceRecordId { get; set; }

        public virtual ServiceOrder ServiceOrder { get; set; }

        public virtual AssetServiceRecord AssetServiceRecord { get; set; }

        public virtual ICollection<MeasurementBatch> MeasurementBatches { get; set; }
    }
}
