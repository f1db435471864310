/*
 * Carries one fulfilment order's details as a flat property bag: vendor and client company ids
 * with their sponsorship flags, notes and instructions, site and company names, status, signature
 * flags, and related Address, Country, State and Employee entities for shipping and ownership.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.Orders
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public sealed class FulfilmentOrderInfoView
    {
        public Guid Guid { get; set; }

        public int ServiceOrderId { get; set; }

        public string CustomOrderNumber { get; set; }

        public bool Internal { get; set; }

        public int VendorCompanyId { get; set; }

        public int ClientCompanyId { get; set; }

        public bool ClientIsSponsored { get; set; }

        public bool VendorIsSponsored { get; set; }

        public string ServiceNotes { get; set; }

        public string ServicePrivateComments { get; set; }

        public string Instructions { get; set; }

        public string ClientSiteName { get; set; }

        public string ClientCompanyName { get; set; }

        /// <summary>
        /// Nullable, unlike VendorCompanyId, so this vendor id may be absent while the vendor
        /// company id is set.
        /// </summary>
        public int? VendorId { get; set; }

        public ServiceOrderStatus OrderStatus { get; set; }

        public bool ClientSignaturePresent { get; set; }

        public bool VendorSignaturePresent { get; set; }

        public Address ShippingAddress { get; set; }

        public Country Country { get; set; }

        public State State { get; set; }

        public Employee Owner { get; set; }

        /// <summary>
        /// Both business-hour bounds are nullable and set independently, so either may be present
        /// without the other.
        /// </summary>
        public DateTime? BusinessFromTime { get; set; }

        public DateTime? BusinessToTime { get; set; }
    }
}
