/*
 * Describes a service order for writing. It groups money totals, audit stamps, status enums, ids
 * for linked parties and addresses, signatures and workflow ids in one mutable object. Totals,
 * fees and balances are stored exactly as given. Nothing in the class computes GrandTotal,
 * RemainingBalance or TaxAmount from the other amounts, so keeping them consistent is up to
 * whoever sets them.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Put.Orders
{
    public sealed class ServiceOrder : PutBase
    {
        public DateTime LastUpdatedOn { get; set; }
        public string LastUpdatedBy { get; set; }
        public string ServiceNotes { get; set; }
        public string ServicePrivateComments { get; set; }
        public string ReturnAccount { get; set; }
        public decimal? ServiceTotal { get; set; }
        public decimal? RepairsTotal { get; set; }
        public decimal? PartsTotal { get; set; }
        public decimal? PartsTotalBeforeDiscount { get; set; }
        /// <summary>
        /// Unlike the totals around it, PartsDiscountTotal is a non-nullable decimal, so an unset
        /// value reads as 0 and can never be null.
        /// </summary>
        public decimal PartsDiscountTotal { get; set; }
        public decimal? EffectiveTaxRate { get; set; }
        public decimal? TaxAmount { get; set; }
        /// <summary>
        /// The Backup fees are separate values beside ShippingFee and LateFee. The class copies
        /// nothing between them, and ShippingFeeOverride and LateFeeOverride are plain booleans
        /// with no effect inside this type.
        /// </summary>
        public decimal? ShippingFeeBackup { get; set; }
        public decimal? LateFeeBackup { get; set; }
        public decimal? ShippingFee { get; set; }
        public decimal? TravelCharge { get; set; }
        public decimal? LateFee { get; set; }
        /// <summary>
        /// The local and Utc timestamps are independent properties. Nothing here converts one to
        /// the other, so each must be set on its own.
        /// </summary>
        public DateTime? CreatedOn { get; set; }
        public DateTime? CreatedOnUtc { get; set; }
        /// <summary>
        /// CreatedById is non-nullable, so an unset creator reads as 0. SubmitedById is nullable
        /// and can stay null.
        /// </summary>
        public int CreatedById { get; set; }
        public DateTime? SubmitedOn { get; set; }
        public DateTime? SubmitedOnUtc { get; set; }
        public int? SubmitedById { get; set; }
        public bool IsTaxExempt { get; set; }
        public bool IsBypassed { get; set; }
        public decimal? ServiceDiscount { get; set; }
        public decimal? GrandTotal { get; set; }
        public decimal? PaidAmount { get; set; }
        public decimal? RemainingBalance { get; set; }
        public string Instructions { get; set; }
        public int ServiceOrderNumber { get; set; }
        public string LegacyOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }
        /// <summary>
        /// All three statuses are non-nullable enums, so a new instance holds each enum's zero
        /// value until it is assigned.
        /// </summary>
        public ShipmentStatus ShipmentStatus { get; set; }
        public PaymentStatus PaymentStatus { get; set; }
        public ServiceOrderStatus OrderStatus { get; set; }
        public int? ClientSiteId { get; set; }
        public int? ShippingAddressId { get; set; }
        public int? BillingAddressId { get; set; }
        public int? OwnerId { get; set; }
        public int? OwnerDepartmentId { get; set; }
        public int? VendorId { get; set; }
        public int? VendorSiteId { get; set; }
        public bool Internal { get; set; }
        public int? ServiceContractId { get; set; }
        public bool ShippingFeeOverride { get; set; }
        public bool LateFeeOverride { get; set; }
        public bool DiscountWithoutOptions { get; set; }
        public bool TaxOnPreDiscountPrice { get; set; }
        public string AccountNumber { get; set; }
        public decimal? TradeInCredit { get; set; }
        public decimal? PrepaidCredit { get; set; }
        public DateTime? InvoicedOn { get; set; }
        public DateTime? DesiredDate { get; set; }
        public OrderShippingOption ShippingOption { get; set; }
        public string PONumber { get; set; }
        public string SecondaryPo { get; set; }
        /// <summary>
        /// Signatures are raw byte arrays. An auto-property stores the array reference it is given,
        /// with no checks.
        /// </summary>
        public byte[] ClientSignature { get; set; }
        public byte[] VendorSignature { get; set; }
        public DateTime? ClientSignedOn { get; set; }
        public DateTime? VendorSignedOn { get; set; }
        public DateTime? QualityControlFailedOn { get; set; }
        public string QualityControlFailReason { get; set; }
        /// <summary>
        /// CurrencyId is non-nullable, so an unset order carries currency id 0.
        /// </summary>
        public int CurrencyId { get; set; }
        public bool OnSiteService { get; set; }
        public bool InHouseService { get; set; }
        public bool IsLocalPickup { get; set; }
        public bool IsShipToVendor { get; set; }
        public int? MasterTemplateId { get; set; }
        public int? MasterAgreementId { get; set; }
        public int? WorkflowId { get; set; }
        public int? RequestWorkflowId { get; set; }
    }
}
