namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    using System;
    using Sydabex.Core.Entity;

    /// <summary>
    /// Current-Next Service Order Item Status
    /// </summary>
    public class CurrentNextServiceOrderItemStatus : BaseEntity
    {
        /// <summary>
        /// Gets or sets the CurrentStatusId
        /// </summary>
        public int CurrentStatusId { get; set; }

        /// <summary>
        /// Gets or sets the NextAfterCurrentStatusId
        /// </summary>
        public int NextAfterCurrentStatusId { get; set; }

        /// <summary>
        /// Gets or sets the CurrentStatus
        /// </summary>
        public ServiceOrderItemStatus CurrentStatus { get; set; }

        /// <summary>
        /// Gets or sets the NextAfterCurrentStatus
        /// </summary>
        public ServiceOrderItemStatus NextAfterCurrentStatus { get; set; }

        /// <summary>
        /// Gets or sets the Updated On Utc
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the Created On Utc
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }
    }
}
