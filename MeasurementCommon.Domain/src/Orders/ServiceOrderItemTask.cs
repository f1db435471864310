using System;
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Domain.Models.Orders
{
    /// <summary>
    /// Task copied onto a service order item. TaskName is stored on the item, so later renames of
    /// the template do not change it.
    /// </summary>
    public class ServiceOrderItemTask : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
    {
        /// <summary>
        /// The name of the task
        /// </summary>
        public string TaskName { get; set; }
        /// <summary>
        /// Whether the task is ALWAYS or CONDITIONAL
        /// </summary>
        public ServiceTaskAvailability Availability { get; set; }
        /// <summary>
        /// Null for tasks added directly to the item; set when the task comes from a ServiceTask
        /// template.
        /// </summary>
        public int? ServiceTaskId { get; set; }
        public int ServiceOrderItemId { get; set; }

        // Standard Fields
        public DateTime CreatedOnUtc { get; set; }
        /// <summary>
        /// Set by the persistence layer through IUpdatedOnUtc.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }
        /// <summary>
        /// This is the SQL Row Version for optimistic concurrency tracking. Only specify
        /// when updating the entity.
        /// </summary>
        public byte[] DataVersion { get; set; }
        public virtual ServiceTask ServiceTask { get; set; }

        /// <summary>
        /// Log summary "task name|item".
        /// </summary>
        public string GetMetadata()
        {
            return $"{TaskName}|{ServiceOrderItemId}";
        }
    }
}
