/*
 * Flattens one service order into a serializable report row: numbering and PO data, credits,
 * payment terms and money totals, site and provider details, signature, logo and barcode images,
 * four address blocks, lifecycle dates with the names of who acted, status codes and client
 * attributes. Apart from UpdateBarcodeData and the computed PaymentTerms, every member is a plain
 * settable property, so totals and dates hold whatever the producer assigned. Obsolete members
 * stay in the row but raise compiler warnings where used.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Report.Interfaces;
using System;

namespace Sydabex.Report.Datasets
{
    /// <summary>
    /// As with the item row, Serializable requires every field type to be serializable; the
    /// computed PaymentTerms has no field and so is not stored separately.
    /// </summary>
    [Serializable]
    public sealed class ServiceOrderReport : IBaseImage, ICultureBase
    {
        public Guid Guid { get; set; }

        public string AccountNumber { get; set; }

        /// <summary>
        /// The order number exists both as an int and as ServiceOrderNumberText; nothing here
        /// derives one from the other.
        /// </summary>
        public int ServiceOrderNumber { get; set; }

        public string ServiceOrderNumberText { get; set; }

        public int NumberOfInstruments { get; set; }

        /// <summary>
        /// Not nullable, unlike the other money totals, so an unset value reads as 0.
        /// </summary>
        public decimal PartsDiscountTotal { get; set; }

        public string PONumber { get; set; }

        public string SecondaryPo { get; set; }

        public string Location { get; set; }

        public DateTime? ShippedDate { get; set; }

        public string SiteAccessNotes { get; set; }

        /// <summary>
        /// Trade-in and prepaid credits are nullable, unlike PartsDiscountTotal.
        /// </summary>
        public decimal? TradeInCredit { get; set; }

        public decimal? PrepaidCredit { get; set; }

        public int GracePeriod { get; set; }

        /// <summary>
        /// Read-only alias with no storage of its own; it returns the current GracePeriod, so
        /// GracePeriod 30 gives PaymentTerms 30.
        /// </summary>
        public int PaymentTerms => GracePeriod;

        public DateTime? VendorSignedOn { get; set; }

        /// <summary>
        /// Not nullable, so an unset interest rate reads as 0.
        /// </summary>
        public decimal InterestRate { get; set; }

        /// <summary>
        /// Nullable integer code, with no enum here to name its values.
        /// </summary>
        public int? ServiceTaxation { get; set; }

        public int ServiceOrderId { get; set; }

        public string FederalNumber { get; set; }

        public int VendorSiteId { get; set; }

        public string VendorSite { get; set; }

        public string SiteName { get; set; }

        public string SiteCode { get; set; }

        public string DomainName { get; set; }

        /// <summary>
        /// Logo and signature images are raw bytes; there is no paired text or Update method for
        /// them.
        /// </summary>
        public byte[] ProviderLogo { get; set; }

        public byte[] ClientSignature { get; set; }

        public byte[] VendorSignature { get; set; }

        public byte[] QrCode { get; set; }

        public byte[] BarCode { get; set; }

        public string BarCodeString { get; set; }

        /// <summary>
        /// Sets the barcode image and its text together so they match; the array reference is
        /// stored as passed, not copied.
        /// </summary>
        public void UpdateBarcodeData(byte[] barcode, string barCodeString)
        {
            BarCode = barcode;
            BarCodeString = barCodeString;
        }

        /// <summary>
        /// Money amounts from POBalance to TravelCharge are nullable, so a report can tell an unset
        /// amount from zero; none is derived here from the others, so GrandTotal and BalanceTotal
        /// must be set by the producer.
        /// </summary>
        public decimal? POBalance { get; set; }

        public decimal? ServiceTotal { get; set; }

        public decimal? RepairsTotal { get; set; }

        public decimal? PartsTotal { get; set; }

        public decimal? PartsTotalBeforeDiscount { get; set; }

        public decimal? EffectiveTaxRate { get; set; }

        public decimal? TaxAmount { get; set; }

        public decimal? ShippingFee { get; set; }

        public decimal? LateFee { get; set; }

        public decimal? GrandTotal { get; set; }

        public decimal? AmountPaid { get; set; }

        public decimal? BalanceTotal { get; set; }

        public decimal? TravelCharge { get; set; }
        public string PrivateNotes { get; set; }

        public string ServiceNotes { get; set; }

        /// <summary>
        /// Display and print flags are carried as data; this class does not act on them.
        /// </summary>
        public bool DisplayServiceComments { get; set; }

        public bool DisplayPartRepairs { get; set; }

        public bool PrintSeparateMeasurement { get; set; }

        /// <summary>
        /// Billing, Shipping, ProviderBilling and ProviderShipping address blocks follow with the
        /// same field set, each filled separately.
        /// </summary>
        public string BillingAddress1 { get; set; }

        public string BillingAddress2 { get; set; }

        public string BillingFirstName { get; set; }

        public string BillingLastName { get; set; }

        public string BillingCompany { get; set; }

        public string BillingCountry { get; set; }

        public string BillingCity { get; set; }

        public string BillingState { get; set; }

        public string BillingZip { get; set; }

        public string BillingPhoneNumber { get; set; }

        public string BillingFaxNumber { get; set; }

        public string BillingEmail { get; set; }

        public string ShippingAddress1 { get; set; }

        public string ShippingAddress2 { get; set; }

        public string ShippingFirstName { get; set; }

        public string ShippingLastName { get; set; }

        public string ShippingEmail { get; set; }

        public string ShippingCompany { get; set; }

        public string ShippingCity { get; set; }

        public string ShippingZip { get; set; }

        public string ShippingPhoneNumber { get; set; }

        public string ShippingFaxNumber { get; set; }

        public string ShippingCountry { get; set; }

        public string ShippingState { get; set; }

        public string ShippingMethod { get; set; }

        public string ReturnShippingMethod { get; set; }

        public string TrackingNumber { get; set; }

        public string ProviderBillingAddress1 { get; set; }

        public string ProviderBillingAddress2 { get; set; }

        public string ProviderBillingFirstName { get; set; }

        public string ProviderBillingLastName { get; set; }

        public string ProviderBillingEmail { get; set; }

        public string ProviderBillingCompany { get; set; }

        public string ProviderBillingCity { get; set; }

        public string ProviderBillingZip { get; set; }

        public string ProviderBillingPhoneNumber { get; set; }

        public string ProviderBillingCountry { get; set; }

        public string ProviderBillingState { get; set; }

        public string ProviderBillingFaxNumber { get; set; }

        public string ProviderShippingAddress1 { get; set; }

        public string ProviderShippingAddress2 { get; set; }

        public string ProviderShippingFirstName { get; set; }

        public string ProviderShippingLastName { get; set; }

        public string ProviderShippingEmail { get; set; }

        public string ProviderShippingCompany { get; set; }

        public string ProviderShippingCity { get; set; }

        public string ProviderShippingZip { get; set; }

        public string ProviderShippingPhoneNumber { get; set; }

        public string ProviderShippingCountry { get; set; }

        public string ProviderShippingState { get; set; }

        public string ProviderShippingFaxNumber { get; set; }

        public string CultureName { get; set; }

        public int VendorCompanyId { get; set; }

        public DateTime? ClientSignOffOn { get; set; }

        public string ClientSignOffByName { get; set; }

        public DateTime? ClientSignedOn { get; set; }

        public string ClientStickerNotes { get; set; }

        public string AssetStickerNotes { get; set; }

        public string OrderStickerNotes { get; set; }

        /// <summary>
        /// This and the other Obsolete members (sign-off dates and names, ReportRevision) stay
        /// serializable, but using any of them gives a compiler warning.
        /// </summary>
        [Obsolete("Don't use it anymore")]
        public DateTime? SignOffDate { get; set; }

        public DateTime? QualityControlDate { get; set; }

        public string QualityControlName { get; set; }

        public string FulfilledByName { get; set; }

        [Obsolete("Don't use it anymore")]
        public string SignOffName { get; set; }

        public bool DisplayAsFound { get; set; }

        public bool DisplayAsLeft { get; set; }

        /// <summary>
        /// Lifecycle timestamps are all nullable; the name of who acted on each is in the ByName
        /// strings further down, e.g. ApprovedOn with ApproveByName.
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        public DateTime? InvoicedOn { get; set; }

        public DateTime? SubmittedOn { get; set; }

        public DateTime? ShippedOn { get; set; }

        public DateTime? CompletedOn { get; set; }

        public DateTime? AcceptedOn { get; set; }

        public DateTime? ApprovedOn { get; set; }

        public DateTime? DeliveredOn { get; set; }

        public DateTime? PaidOn { get; set; }

        public DateTime? CancelledOn { get; set; }

        /// <summary>
        /// Unlike on ServiceOrderItemReport, FulfilledOn and FulfilledByName are not Obsolete on
        /// the order row.
        /// </summary>
        public DateTime? FulfilledOn { get; set; }

        [Obsolete("Don't use it anymore")]
        public DateTime? SignOffOn { get; set; }

        public string ClientNotes { get; set; }

        /// <summary>
        /// Shipping option, shipment, payment and order status are raw integers; mapping them to
        /// labels is left to the report.
        /// </summary>
        public int OrderShippingOption { get; set; }

        public int ShipmentStatus { get; set; }

        public int PaymentStatus { get; set; }

        public string PaymentOption { get; set; }

        public int OrderStatus { get; set; }

        public string CreatedByName { get; set; }

        public string CompletedByName { get; set; }

        public string ShippedByName { get; set; }

        public string AcceptedByName { get; set; }

        public string ApproveByName { get; set; }

        public string InvoicedByName { get; set; }

        public string DeliveredByName { get; set; }

        public string PaidByName { get; set; }

        public string CancelledByName { get; set; }

        [Obsolete("Don't use it anymore")]
        public string SignOffByName { get; set; }

        public string OwnerName { get; set; }

        public string OwnerDepartment { get; set; }

        public string AssigneeName { get; set; }

        public DateTime? PaymentDueOn { get; set; }

        /// <summary>
        /// Enum-typed, unlike the integer statuses above.
        /// </summary>
        public ProcessDateOption ProcessDateOption { get; set; }

        public DateTime? DesiredDate { get; set; }

        public DateTime? DeadlineDate { get; set; }

        public DateTime? VendorSignOffOn { get; set; }

        public string VendorSignOffByName { get; set; }

        public decimal? ServiceDiscount { get; set; }

        public string ReturnAccount { get; set; }

        /// <summary>
        /// Business hours are nullable DateTime values rather than TimeSpan.
        /// </summary>
        public DateTime? BusinessHoursFrom { get; set; }

        public DateTime? BusinessHoursTo { get; set; }

        [Obsolete("Don't use it anymore")]
        public int ReportRevision { get; set; }

        /// <summary>
        /// Client attributes: alternative names, master template, domain, class, enum-typed status,
        /// invoicing, standing, category and site code.
        /// </summary>
        public string ClientCompanyAlternativeNames { get; set; }

        public string MasterTemplateName { get; set; }

        public string ClientCompanyDomain { get; set; }

        public string ClientClass { get; set; }

        public ClientStatus ClientStatus { get; set; }

        public string ClientInvoicing { get; set; }

        public string ClientStanding { get; set; }

        public string ClientCategory { get; set; }

        public string ClientSiteCode { get; set; }

        /// <summary>
        /// Workflow names for the order and the request, as plain text.
        /// </summary>
        public string OrderWorkflowName { get; set; }

        public string RequestWorkflowName { get; set; }
    }
}
