namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    using System;

    using Sydabex.Core.Entity;

    /// <summary>
    /// Prior-Next Service Order Item Status
    /// </summary>
    public class PriorNextServiceOrderItemStatus : BaseEntity
    {
        /// <summary>
        /// Gets or sets the PriorStatusId
        /// </summary>
        public int PriorStatusId { get; set; }

        /// <summary>
        /// Gets or sets the NextAfterPriorStatusId
        /// </summary>
        public int NextAfterPriorStatusId { get; set; }

        /// <summary>
        /// Gets or sets the PriorStatus
        /// </summary>
        public ServiceOrderItemStatus PriorStatus { get; set; }

        /// <summary>
        /// Gets or sets the NextAfterPriorStatus
        /// </summary>
        public ServiceOrderItemStatus NextAfterPriorStatus { get; set; }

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
