/*
 * Holds a service contract for writing: begin and end dates, renewal settings, purchase order
 * number and amounts, per-category discounts and tax settings, plus the provider site and client
 * it links to by integer id. It is a property bag with no validation.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Put.Orders
{
    public sealed class ServiceContract : PutBase
    {
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string RenewalInterval { get; set; }
        public string Title { get; set; }
        public string PONumber { get; set; }
        public Decimal? POBalance { get; set; }
        public Decimal? POAmount { get; set; }
        public bool AutoRenew { get; set; }

        /// <summary>
        /// The Obsolete attribute makes the compiler warn wherever this flag is read or set, but it
        /// is still an ordinary settable property.
        /// </summary>
        [Obsolete("Remove in 2.9.6")]
        public bool IsTaxExempt { get; set; }

        public int ProviderSiteId { get; set; }
        public int ClientId { get; set; }
        public ContractStatus Status { get; set; }
        public decimal InterestRate { get; set; }
        public int GracePeriod { get; set; }
        public ServiceOrderPaymentOption PaymentOption { get; set; }
        public bool IsLocalPickup { get; set; }
        public string ElectronicCheck { get; set; }
        public decimal? ServiceDiscount { get; set; }
        public decimal? PartsDiscount { get; set; }
        public decimal? RepairsDiscount { get; set; }
        public ServiceTaxationType ServiceTaxation { get; set; }
        public decimal? FlatTaxRate { get; set; }
    }
}
