/*
 * Holds the terms of a service contract as a property bag: begin and end dates, renewal settings,
 * purchase order data, payment and tax settings, discounts and a status enum. Every property has a
 * public getter and setter and no logic, so values are only as valid as whatever fills them.
 * Nullable fields keep an absent value apart from zero or the type default.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Responses.Orders
{
    public sealed class ServiceContractResponse : BaseResponse
    {
        public DateTime?                BeginDate { get; set; }

        public DateTime?                EndDate { get; set; }
        
        public string                   RenewalInterval { get; set; }

        public string                   Title { get; set; }
        
        public string                   CarrierAccount { get; set; }
        
        public string                   PONumber { get; set; }
        
        /// <summary>
        /// Nullable, so a missing balance stays distinct from a zero balance.
        /// </summary>
        public decimal?                 POBalance { get; set; }

        public bool                     AutoRenew { get; set; }

        public int                      ProviderSiteId { get; set; }

        public int                      ClientId { get; set; }

        public bool                     IsTaxExempt { get; set; }

        public ContractStatus           Status { get; set; }

        public decimal                  InterestRate { get; set; }

        public int                      GracePeriod { get; set; }

        public byte[]                   DataVersion { get; set; }

        public ServiceOrderPaymentOption PaymentOption { get; set; }

        public bool                     IsLocalPickup { get; set; }

        public string                   ElectronicCheck { get; set; }

        /// <summary>
        /// The three discounts are nullable on their own, so any one may be absent while the others
        /// are set.
        /// </summary>
        public decimal?                 ServiceDiscount { get; set; }

        public decimal?                 PartsDiscount { get; set; }

        public decimal?                 RepairsDiscount { get; set; }

        public ServiceTaxationType      ServiceTaxation { get; set; }

        /// <summary>
        /// Nullable, and nothing here ties it to ServiceTaxation, so the two are set independently.
        /// </summary>
        public decimal?                 FlatTaxRate { get; set; }
    }
}
