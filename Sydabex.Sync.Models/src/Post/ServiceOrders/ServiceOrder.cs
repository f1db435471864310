/*
 * Carries the header of a service order: its numbers, statuses, parties and addresses, pricing,
 * fee, tax and payment figures, signatures, dates and workflow links, plus a version array and a
 * UTC update time. Every member is an auto-property with no logic, so no total, balance or
 * override flag is computed or enforced here, and any agreement between figures such as
 * GrandTotal, PaidAmount and RemainingBalance depends on the code that sets them.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Post.ServiceOrders
{
    public sealed class ServiceOrder : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        /*hidden*/
        public DateTime               LastUpdatedOn              { get; set; }
        /// <summary>
        /// LastUpdatedOn and LastUpdatedBy are separate from UpdatedOnUtc; LastUpdatedOn is
        /// non-nullable and reads DateTime.MinValue until set.
        /// </summary>
        public string                 LastUpdatedBy              { get; set; }
        /// <summary>
        /// ParentOrderId is nullable, so null means the order has no parent order.
        /// </summary>
        public int?                   ParentOrderId              { get; set; }
        public byte[]                 DataVersion                { get; set; }

        /*general*/
        public string                 PoNumber                   { get; set; }
        public string                 SecondaryPo                { get; set; }
        public string                 ServiceNotes               { get; set; }
        public string                 ServicePrivateComments     { get; set; }
        public string                 ReturnAccount              { get; set; }
        /// <summary>
        /// These totals are nullable decimals, so null is distinct from a zero total.
        /// </summary>
        public decimal?               ServiceTotal               { get; set; }
        public decimal?               RepairsTotal               { get; set; }
        public decimal?               PartsTotal                 { get; set; }
        public decimal?               PartsTotalBeforeDiscount   { get; set; }
        /// <summary>
        /// PartsDiscountTotal is the only non-nullable money total here and reads 0 when unset, so
        /// it cannot signal a missing value.
        /// </summary>
        public decimal                PartsDiscountTotal         { get; set; }
        public decimal?               EffectiveTaxRate           { get; set; }
        public decimal?               TaxAmount                  { get; set; }
        /// <summary>
        /// ShippingFeeBackup and LateFeeBackup sit beside ShippingFee and LateFee, with
        /// ShippingFeeOverride and LateFeeOverride as flags, but no property here copies or
        /// restores values between them.
        /// </summary>
        public decimal?               ShippingFeeBackup          { get; set; }
        public decimal?               LateFeeBackup              { get; set; }        
        public decimal?               ShippingFee                { get; set; }
        public decimal?               TravelCharge               { get; set; }
        public decimal?               LateFee                    { get; set; }
        /// <summary>
        /// IsTaxExempt, TaxOnPreDiscountPrice, EffectiveTaxRate and TaxAmount are stored side by
        /// side, and TaxAmount is not derived from the rate here.
        /// </summary>
        public bool                   IsTaxExempt                { get; set; }
        public bool                   IsBypassed                 { get; set; }
        public decimal?               ServiceDiscount            { get; set; }
        public decimal?               GrandTotal                 { get; set; }
        public decimal?               PaidAmount                 { get; set; }
        /// <summary>
        /// RemainingBalance is stored, not computed from GrandTotal and PaidAmount in this class.
        /// </summary>
        public decimal?               RemainingBalance           { get; set; }
        public string                 Instructions               { get; set; }
        /// <summary>
        /// ServiceOrderNumber is a non-nullable int that reads 0 until set, while LegacyOrderNumber
        /// and CustomOrderNumber are optional strings.
        /// </summary>
        public int                    ServiceOrderNumber         { get; set; }
        public string                 LegacyOrderNumber          { get; set; }
        public string                 CustomOrderNumber          { get; set; }
        /// <summary>
        /// ShipmentStatus, PaymentStatus and OrderStatus are non-nullable enums that start at their
        /// zero values.
        /// </summary>
        public ShipmentStatus         ShipmentStatus             { get; set; }
        public PaymentStatus          PaymentStatus              { get; set; }
        public ServiceOrderStatus     OrderStatus                { get; set; }
        /// <summary>
        /// The site, address, owner, vendor and contract links are nullable ids, so null means no
        /// link.
        /// </summary>
        public int?                   ClientSiteId               { get; set; }
        public int?                   ShippingAddressId          { get; set; }
        public int?                   BillingAddressId           { get; set; }
        public int?                   OwnerId                    { get; set; }
        public int?                   OwnerDepartmentId          { get; set; }
        public int?                   VendorId                   { get; set; }
        public int?                   VendorSiteId               { get; set; }
        public bool                   Internal                   { get; set; }
        public int?                   ServiceContractId          { get; set; }
        public int?                   ProviderInvoiceDefinitionId  { get; set; }
        public int?                   ProviderPackingListDefinitionId { get; set; }
        public bool                   ShippingFeeOverride        { get; set; }
        public bool                   LateFeeOverride            { get; set; }
        public bool                   DiscountWithoutOptions     { get; set; }
        public bool                   TaxOnPreDiscountPrice      { get; set; }
        public string                 AccountNumber              { get; set; }
        public decimal?               TradeInCredit              { get; set; }
        public decimal?               PrepaidCredit              { get; set; }
        public DateTime?              InvoicedOn                 { get; set; }
        public DateTime?              DesiredDate                { get; set; }
        /// <summary>
        /// The signatures are raw byte arrays, and their signed-on times are separate nullable
        /// properties.
        /// </summary>
        public byte[]                 ClientSignature            { get; set; }
        public byte[]                 VendorSignature            { get; set; }
        public DateTime?              ClientSignedOn             { get; set; }
        public DateTime?              VendorSignedOn             { get; set; }
        /// <summary>
        /// CurrencyId is non-nullable and reads 0 until set.
        /// </summary>
        public int                    CurrencyId                 { get; set; }
        public DateTime?              ReceivedOn                 { get; set; }
        public DateTime               UpdatedOnUtc               { get; set; }
        public DateTime?              QualityControlFailedOn     { get; set; }
        public string                 QualityControlFailReason   { get; set; }
        /// <summary>
        /// OnSiteService, InHouseService, IsLocalPickup and IsShipToVendor are independent flags;
        /// nothing here stops several of them being true at once.
        /// </summary>
        public bool                   OnSiteService              { get; set; }
        public bool                   InHouseService             { get; set; }
        public bool                   IsLocalPickup              { get; set; }
        public bool                   IsShipToVendor             { get; set; }
        public int?                   MasterTemplateId           { get; set; }
        public int?                   MasterAgreementId          { get; set; }
        public int?                   WorkflowId                 { get; set; }
        public int?                   RequestWorkflowId          { get; set; }
    }
}
