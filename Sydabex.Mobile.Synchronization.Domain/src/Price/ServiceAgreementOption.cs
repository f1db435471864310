namespace Sydabex.Mobile.Synchronization.Domain.Models.Price
{
    using System;
    using Sydabex.Core.Entity;

    /// <summary>
    /// Service Option that is part of the Service Agreement
    /// </summary>
    public class ServiceAgreementOption : BaseEntity
    {
        /// <summary>
        /// Gets or sets the Service Agreement Item
        /// </summary>
        public int ServiceAgreementItemId { get; set; }

        /// <summary>
        /// Gets or sets the Service Option
        /// </summary>
        public int ServiceOptionId { get; set; }

        /// <summary>
        /// Gets or sets CreatedOn Utc
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets UpdatedOn Utc
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }
    }
}
