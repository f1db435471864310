using System;
using Sydabex.Core.Helpers;
using Sydabex.Core.Entity;using Sydabex.Database.Interfaces;
using Sydabex.Core.Entities;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrderTask.
    /// </summary>
    public class ServiceOrderTask : BaseEntity, IDataVersion, ILogDeleted,  ILocallyAdded
    {
        /// <summary>
        /// Gets or sets the service order identifier.
        /// </summary>
        /// <value>The service order identifier.</value>
        public int ServiceOrderId { get; set; }

        /// <summary>
        /// Gets or sets the name of the task.
        /// </summary>
        /// <value>The name of the task.</value>
        public string TaskName { get; set; }

        /// <summary>
        /// Gets or sets the task order.
        /// </summary>
        /// <value>The task order.</value>
        public int TaskOrder { get; set; }

        /// <summary>
        /// Gets or sets the task details.
        /// </summary>
        /// <value>The task details.</value>
        public string TaskDetails { get; set; }

        /// <summary>
        /// Gets or sets the time spent.
        /// </summary>
        /// <value>The time spent.</value>
        public decimal TimeSpent { get; set; }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// Gets or sets the finish time.
        /// </summary>
        /// <value>The finish time.</value>
        public DateTime? FinishTime { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>The price.</value>
        public decimal? Price { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is hourly.
        /// </summary>
        /// <value><c>true</c> if this instance is hourly; otherwise, <c>false</c>.</value>
        public bool IsHourly { get; set; }

        /// <summary>
        /// Gets or sets the data version.
        /// </summary>
        /// <value>The data version.</value>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Gets or sets the service order.
        /// </summary>
        /// <value>The service order.</value>
        public virtual ServiceOrder ServiceOrder { get; set; }

        /// <summary>
        /// Returns true if the entity exists locally only and hasn't been submitted to the server yet
        /// </summary>
        public bool IsLocallyAdded { get; set; }

        /// <summary>
        /// Gets or sets the updated on UTC.
        /// </summary>
        /// <value>The updated on UTC.</value>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Deletion description for an order-level task. This type is distinct from
        /// ServiceOrderItemTask, which hangs off a single item rather than the order.
        /// </summary>
        public string GetDeleteInfo()
        {
            // nameof keeps the label tied to this class's name across renames.
            return ComposeDeletionInfo(nameof(ServiceOrderTask));
        }
    }
}
