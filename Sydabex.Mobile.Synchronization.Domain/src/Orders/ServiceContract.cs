namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    using System;
    using System.Collections.Generic;

    using Sydabex.Mobile.Synchronization.Domain.Models.Price;
    using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;
    using Sydabex.Database.Interfaces;
    using Sydabex.Core.Entity;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Service Contract
    /// </summary>
    public class ServiceContract : BaseEntity, IDataVersion, ILocallyAdded
    {
        /// <summary>
        /// Gets or sets the begin date
        /// </summary>
        public DateTime? BeginDate { get; set; }

        /// <summary>
        /// Gets or sets the end date
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets the renewal interval
        /// </summary>
        public string RenewalInterval { get; set; }

        /// <summary>
        /// Gets or sets the calibration contract title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the Po Number
        /// </summary>
        public string PONumber { get; set; }

        /// <summary>
        /// Gets or sets the Po balance for the Po
        /// </summary>
        public decimal? POBalance { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to autorenew or not
        /// </summary>
        public bool AutoRenew { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the contract is tax exempt
        /// </summary>
        public bool IsTaxExempt { get; set; }

        /// <summary>
        /// Gets or sets the Site this Contract is for
        /// </summary>
        public int ProviderSiteId { get; set; }

        /// <summary>
        /// Gets or sets the client ID
        /// </summary>
        public int ClientId { get; set; }

        /// <summary>
        /// Gets or sets Status
        /// </summary>
        public ContractStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the interest rate
        /// </summary>
        public decimal? InterestRate { get; set; }

        /// <summary>
        /// Gets or sets the grace period
        /// </summary>
        public int GracePeriod { get; set; }

        /// <summary>
        /// Gets or sets the carrier account
        /// </summary>
        public string CarrierAccount { get; set; }

        /// <summary>
        /// Gets or sets the Payment Option
        /// </summary>
        public ServiceOrderPaymentOption PaymentOption { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is local pickup
        /// </summary>
        public bool IsLocalPickup { get; set; }

        /// <summary>
        /// Gets or sets the Electronic Check
        /// </summary>
        public string ElectronicCheck { get; set; }

        /// <summary>
        /// Gets or sets the service discount
        /// </summary>
        public decimal? ServiceDiscount { get; set; }

        /// <summary>
        /// Gets or sets the parts discount
        /// </summary>
        public decimal? PartsDiscount { get; set; }

        /// <summary>
        /// Gets or sets the repairs discounts
        /// </summary>
        public decimal? RepairsDiscount { get; set; }

        /// <summary>
        /// Gets or sets DataVersion
        /// </summary>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Gets or sets the ServiceTaxation
        /// </summary>
        public ServiceTaxationType ServiceTaxation { get; set; }

        /// <summary>
        /// Gets or sets Orders
        /// </summary>
        public virtual ICollection<ServiceOrder> ServiceOrders { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the datum is locally added or synchronized with Server
        /// </summary>
        public bool IsLocallyAdded { get; set; }
    }
}
