/*
 * Holds the terms of a contract between a provider site and a client: optional begin and end
 * dates, purchase order and balance, discounts, interest and grace period, payment and taxation
 * settings, and its related service orders and agreements.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using System;
using System.Collections.Generic;

namespace Sydabex.Entities.Orders
{
    public class ServiceContract : BaseEntity, IDataVersion, ILocallyAdded
    {
        /// <summary>
        /// Both dates are nullable, so a contract may carry no start date, no end date, or neither.
        /// </summary>
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string RenewalInterval { get; set; }

        public string Title { get; set; }
        public string PONumber { get; set; }
        public decimal? POBalance { get; set; }

        public bool AutoRenew { get; set; }

        public int ProviderSiteId { get; set; }

        public int ClientId { get; set; }

        public Sydabex.Core.Lib.Enums.ContractStatus Status { get; set; }


        public decimal? InterestRate { get; set; }
        public int GracePeriod { get; set; }

        public string CarrierAccount { get; set; }


        /// <summary>
        /// Byte array exposed for IDataVersion; nothing in this class reads or assigns it.
        /// </summary>
        public byte[] DataVersion { get; set; }

        public Sydabex.Core.Lib.Enums.ServiceOrderPaymentOption PaymentOption { get; set; }

        public bool IsLocalPickup { get; set; }

        public string ElectronicCheck { get; set; }


        public decimal? ServiceDiscount { get; set; }
        public decimal? PartsDiscount { get; set; }
        public decimal? RepairsDiscount { get; set; }

        public Sydabex.Core.Lib.Enums.ServiceTaxationType ServiceTaxation { get; set; }



        public virtual ICollection<ServiceOrder> ServiceOrders { get; set; }



        public virtual ICollection<Price.ServiceAgreement> ServiceAgreements { get; set; }

        public bool IsLocallyAdded { get; set; }
    }
}
