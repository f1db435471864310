namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    using System;
    using Sydabex.Core.Entity;

    /// <summary>
    /// Offline Order Number
    /// </summary>
    public class OfflineOrderNumber : BaseEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OfflineOrderNumber"/> class.  Initializes a new instance of the OfflineOrderNumber
        /// </summary>
        public OfflineOrderNumber()
        {
            // Each instance gets a fresh UniqueId, so rows created offline on different devices
            // can still be told apart after sync even when CompanyId and OrderNumber are the same.
            this.UniqueId = Guid.NewGuid();
        }

        /// <summary>
        /// Gets or sets the CompanyId
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the OrderNumber
        /// </summary>
        public int OrderNumber { get; set; }
    }
}
