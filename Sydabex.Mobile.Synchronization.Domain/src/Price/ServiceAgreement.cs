namespace Sydabex.Mobile.Synchronization.Domain.Models.Price
{
    using System;

    using Sydabex.Core.Entity;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

    /// <summary>
    /// Service Agreement of predefined prices
    /// </summary>
    public class ServiceAgreement : BaseEntity
    {
        /// <summary>
        /// Gets or sets Agreement Type
        /// </summary>
        public AgreementType AgreementType { get; set; }

        /// <summary>
        /// Gets or sets the Agreement status
        /// </summary>
        public ServiceAgreementStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the EffectiveDate date
        /// </summary>
        public DateTime EffectiveDate { get; set; }

        /// <summary>
        /// Gets or sets the Expiration Date
        /// </summary>
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the Customer Id
        /// </summary>
        public int? ClientVendorId { get; set; }
        
        /// <summary>
        /// Gets or sets the Po Number
        /// </summary>
        public string PoNumber { get; set; }

        /// <summary>
        /// Gets or sets the Secondary Po Number
        /// </summary>
        public string SecondaryPoNumber { get; set; }

        /// <summary>
        /// Gets or sets the ServiceContract Id
        /// </summary>
        public int? ServiceContractId { get; set; }
    }
}
