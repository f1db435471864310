using System;
using System.Collections.Generic;
using MeasurementCommon.Domain.Models.Companies;
using MeasurementCommon.Domain.Models.Orders;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Domain.Models.Measurements
{
    /// <summary>
    /// Group of measurements for one service order item, tied to the standard used. It holds the
    /// overall batch result.
    /// </summary>
    public class MeasurementBatch : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
    {
        /// <summary>
        /// The equipment ID for the standard used in the measurements.
        /// </summary>
        public int? StandardId { get; set; }
        /// <summary>
        /// The title for the measurements. This is used to pass the measurement title from LDX to MTM.
        /// </summary>
        public string StandardTitle { get; set; }
        /// <summary>
        /// The subtitle for the measurements. This is used to pass the measurement subtitle from LDX to MTM.
        /// </summary>
        public string StandardSubtitle { get; set; }
        /// <summary>
        /// The group for the standard
        /// </summary>
        public string StandardGroup { get; set; }
        /// <summary>
        /// The type of work associated with the batch.
        /// </summary>
        public MeasurementBatchType BatchType { get; set; }
        /// <summary>
        /// The result of the readings associated with the batch.
        /// </summary>
        public MeasurementBatchResult BatchResult { get; set; }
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
        /// The time the batch was commenced
        /// </summary>
        public DateTime? CommencedOn { get; set; }
        /// <summary>
        /// Who commenced the batch; this is null until the batch is commenced.
        /// </summary>
        public int? CommencedById { get; set; }
        public virtual Employee CommencedBy { get; set; }
        /// <summary>
        /// The time the batch was first updated. We get this from the LDX XML.
        /// </summary>
        public DateTime? FirstEntryOn { get; set; }
        /// <summary>
        /// The time the batch was last updated. We get this from the LDX XML.
        /// </summary>
        public DateTime? LastEntryOn { get; set; }
        /// <summary>
        /// Owning item. Each measurement in the batch also carries its own ServiceOrderItemId.
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        public virtual ServiceOrderItem ServiceOrderItem { get; set; }
        public virtual ICollection<Measurement> Measurements { get; set; }
        /// <summary>
        /// Virtual collections; they are null until loaded or assigned.
        /// </summary>
        public virtual ICollection<MeasurementSet> MeasurementSets { get; set; }

        /// <summary>
        /// Metadata for the entity. A summary of some fields useful when querying for log data.
        /// </summary>
        public string GetMetadata()
        {
            // Log summary is just the item id.
            return ServiceOrderItemId.ToString();
        }

        #region Static Functions

        /// <summary>
        /// Create a new measurement batch entity
        /// </summary>
        /// <param name="batchType">The type of batch, verification, calibration or constrained calibration</param>
        /// <param name="serviceOrderItemId">The service order item that the batch is being created for</param>
        /// <param name="standardGroup">The standard group for the measurement batch</param>
        /// <returns>An initialized measurement batch entity</returns>
        public static MeasurementBatch Create(MeasurementBatchType batchType, int serviceOrderItemId, string standardGroup = null)
        {
            // New batches always start as Pending. Times, standard and commencement fields are
            // left unset.
            return new MeasurementBatch
            {
                BatchResult = MeasurementBatchResult.Pending,
                BatchType = batchType,
                ServiceOrderItemId = serviceOrderItemId,
                StandardGroup = standardGroup
            };
        }
        #endregion // Static Functions

        /// <summary>
        /// Updates the type of the batch.
        /// </summary>
        /// <param name="type">The type.</param>
        public void UpdateBatchType(MeasurementBatchType type)
        {
            // Changes only the type; the batch result and the measurements are left as they are.
            BatchType = type;
        }
    }
}
