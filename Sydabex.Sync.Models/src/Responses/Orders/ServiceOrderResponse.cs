/// System Namespaces
using System;
/// Sydabex Namespaces
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Orders;

public sealed class ServiceOrderResponse : BaseResponse
{
    /// <summary>
    /// ParentOrderId is null for an order with no parent. Guid is a separate identifier next to the
    /// int ServiceOrderNumber.
    /// </summary>
    public int? ParentOrderId { get; set; }

    public Guid Guid { get; set; }
    
    public byte[] DataVersion { get; set; }
    
    public string ServiceNotes { get; set; }

    public string ServicePrivateComments { get; set; }

    /// <summary>
    /// Amounts are decimals, so base-ten values such as 0.10 stay exact. Most are nullable, but
    /// PartsDiscountTotal is a plain decimal that defaults to 0.
    /// </summary>
    public decimal? ServiceTotal { get; set; }

    public decimal? RepairsTotal { get; set; }

    public decimal? PartsTotal { get; set; }

    public decimal? PartsTotalBeforeDiscount { get; set; }

    public decimal PartsDiscountTotal { get; set; }
    
    public decimal? EffectiveTaxRate { get; set; }
    
    public decimal? TaxAmount { get; set; }

    /// <summary>
    /// ShippingFeeBackup and LateFeeBackup sit beside ShippingFee and LateFee, and the
    /// ShippingFeeOverride and LateFeeOverride flags appear further down. This type stores all of
    /// them without linking them.
    /// </summary>
    public decimal? ShippingFeeBackup { get; set; }

    public decimal? LateFeeBackup { get; set; }

    public decimal? ShippingFee { get; set; }

    public decimal? TravelCharge { get; set; }

    public decimal? LateFee { get; set; }

    public bool IsTaxExempt { get; set; }

    public decimal? ServiceDiscount { get; set; }

    /// <summary>
    /// GrandTotal, PaidAmount and RemainingBalance are stored separately. Nothing here checks that
    /// the balance equals the total minus the paid amount, for example 100 minus 40 giving 60.
    /// </summary>
    public decimal? GrandTotal { get; set; }

    public decimal? PaidAmount { get; set; }
    
    public decimal? RemainingBalance { get; set; }

    public string Instructions { get; set; }
    
    public int CurrencyId { get; set; }

    public int ServiceOrderNumber { get; set; }

    public string LegacyOrderNumber { get; set; }

    public string ReturnAccount { get; set; }
    
    public string CustomOrderNumber { get; set; }
    
    /// <summary>
    /// ShipmentStatus, PaymentStatus and OrderStatus are non-nullable enums, so an unset order
    /// reports each enum's zero value.
    /// </summary>
    public ShipmentStatus ShipmentStatus { get; set; }

    public PaymentStatus PaymentStatus { get; set; }

    public ServiceOrderStatus OrderStatus { get; set; }

    /// <summary>
    /// Site, address, owner and vendor ids are all nullable, so any of them may be absent.
    /// </summary>
    public int? ClientSiteId { get; set; }

    public int? ShippingAddressId { get; set; }

    public int? BillingAddressId { get; set; }

    public int? OwnerId { get; set; }
    
    public int? OwnerDepartmentId { get; set; }

    public int? VendorId { get; set; }

    public int? VendorSiteId { get; set; }

    public bool Internal { get; set; }

    public int? ServiceContractId { get; set; }

    public int? ProviderInvoiceDefinitionId { get; set; }

    public int? ProviderPackingListDefinitionId { get; set; }

    public bool ShippingFeeOverride { get; set; }

    public bool LateFeeOverride { get; set; }

    public bool DiscountWithoutOptions { get; set; }

    public bool TaxOnPreDiscountPrice { get; set; }

    public string AccountNumber { get; set; }

    /// <summary>
    /// LastUpdatedOn is non-nullable and defaults to DateTime.MinValue, while CreatedOn and
    /// CreatedOnUtc below are both nullable.
    /// </summary>
    public DateTime LastUpdatedOn { get; set; }

    public string LastUpdatedBy { get; set; }

    public decimal? TradeInCredit { get; set; }

    public decimal? PrepaidCredit { get; set; }

    public DateTime? InvoicedOn { get; set; }

    public DateTime? DesiredDate { get; set; }

    public OrderShippingOption ShippingOption { get; set; }

    public string PONumber { get; set; }
    
    /// <summary>
    /// ClientSignature and VendorSignature are raw byte arrays, each paired with a nullable
    /// signed-on time below.
    /// </summary>
    public byte[] ClientSignature { get; set; }
    
    public byte[] VendorSignature { get; set; }
    
    public DateTime? ClientSignedOn { get; set; }
    
    public DateTime? VendorSignedOn { get; set; }
    
    /// <summary>
    /// Each step's time and its matching ById id further down are separate nullable fields, so a
    /// time can be set while its id is null, or the other way round.
    /// </summary>
    public DateTime? CreatedOn { get; set; }
    
    public DateTime? CreatedOnUtc { get; set; }
    
    /// <summary>
    /// CreatedById is a plain int that defaults to 0, unlike the nullable ids of the other steps.
    /// </summary>
    public int CreatedById { get; set; }
    
    /// <summary>
    /// SubmitedOn and SubmitedOnUtc, like CreatedOn and CreatedOnUtc, are independent, and neither
    /// is computed from the other.
    /// </summary>
    public DateTime? SubmitedOn { get; set; }
    
    public DateTime? SubmitedOnUtc { get; set; }
    
    public int? SubmitedById { get; set; }
    
    public DateTime? ShippedOn { get; set; }
    
    public DateTime? CompletedOn { get; set; }
    
    public DateTime? QualityControlOn { get; set; }
    
    public DateTime? AcceptedOn { get; set; }
    
    public DateTime? ApprovedOn { get; set; }
    
    public DateTime? DeliveredOn { get; set; }
    
    public DateTime? PaidOn { get; set; }
    
    public DateTime? CancelledOn { get; set; }
    
    public DateTime? SignOffOn { get; set; }
    
    public string ShippingMethod { get; set; }
    
    public ServiceOrderPaymentOption PaymentOption { get; set; }
    
    public bool PrintServiceComment { get; set; }
    
    public bool PrintPartReparis { get; set; }
    
    public string SecondaryPo { get; set; }
    
    public bool PrintSeparateMeasurement { get; set; }
    
    public string SiteAccessNotes { get; set; }
    
    public string TrackingNumber { get; set; }
    
    public int? SignOffById { get; set; }
    
    public int? VendorSignOffById { get; set; }
    
    public int? CompletedById { get; set; }

    public int? ShippedById { get; set; }

    public int? AcceptedById { get; set; }

    public int? ApprovedById { get; set; }

    public int? QualityControlById { get; set; }

    public int? InvoicedById { get; set; }

    public int? DeliveredById { get; set; }

    public int? PaidById { get; set; }

    public int? CancelledById { get; set; }

    /// <summary>
    /// BusinessFromTime and BusinessToTime are DateTime values, so each carries a full date as well
    /// as a time of day.
    /// </summary>
    public DateTime? BusinessFromTime { get; set; }

    public DateTime? BusinessToTime { get; set; }

    public ProcessDateOption ProcessDateOption { get; set; }

    public DateTime? DeadlineDate { get; set; }

    public DateTime? VendorSignOffOn { get; set; }

    public string ReturnMethod { get; set; }

    /// <summary>
    /// OnSiteService, InHouseService, IsLocalPickup and IsShipToVendor are four independent flags,
    /// and the type allows any mix of them.
    /// </summary>
    public bool OnSiteService { get; set; }

    public bool InHouseService { get; set; }

    public bool IsLocalPickup { get; set; }

    public bool IsShipToVendor { get; set; }

    /// <summary>
    /// Template, agreement and workflow ids are nullable and default to null.
    /// </summary>
    public int? MasterTemplateId { get; set; }

    public int? MasterAgreementId { get; set; }

    public int? WorkflowId { get; set; }

    public int? RequestWorkflowId { get; set; }
}
