using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using Sydabex.Core.Entities;
using Lib = Sydabex.Core.Lib;
using MsEmployee = Sydabex.Mobile.Synchronization.Domain.Models.Companies.Employee;
using MsClientVendor = Sydabex.Mobile.Synchronization.Domain.Models.Companies.ClientVendor;
using MsClientVendorSite = Sydabex.Mobile.Synchronization.Domain.Models.Companies.ClientVendorSite;
using MsAddress = Sydabex.Mobile.Synchronization.Domain.Models.Commons.Address;
using MsServiceOrderItem = Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItem;
using MsServiceContract = Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceContract;


using MsServiceOrderItemPart = Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItemPart;
using MsServiceOrderTask = Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderTask;
using MsEmployeeToolSelection = Sydabex.Mobile.Synchronization.Domain.Models.Measurements.EmployeeToolSelection;
using MsServiceOrderNote = Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderNote;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrder
    /// </summary>
    public class ServiceOrder : BaseEntity, IDataVersion,  ILocallyAdded
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets the last updated on.
        /// </summary>
        /// <value>The last updated on.</value>
        public DateTime LastUpdatedOn { get; set; }

        /// <summary>
        /// Gets or sets the submited on.
        /// </summary>
        /// <value>The submited on.</value>
        public DateTime? SubmitedOn { get; set; }

        /// <summary>
        /// Gets or sets the submitted on UTC.
        /// </summary>
        /// <value>The submitted on UTC.</value>
        public DateTime? SubmittedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the submitted by.
        /// </summary>
        /// <value>The submitted by.</value>
        public int? SubmittedById { get; set; }

        /// <summary>
        /// Gets or sets the shipped on.
        /// </summary>
        /// <value>The shipped on.</value>
        public DateTime? ShippedOn { get; set; }

        /// <summary>
        /// Gets or sets the completed on.
        /// </summary>
        /// <value>The compeleted on.</value>
        public DateTime? CompletedOn { get; set; }

        /// <summary>
        /// Gets or sets the quality control on.
        /// </summary>
        /// <value>The quality control on.</value>
        public DateTime? QualityControlOn { get; set; }

        /// <summary>
        /// Gets or sets the accepted on.
        /// </summary>
        /// <value>The accepted on.</value>
        public DateTime? AcceptedOn { get; set; }

        /// <summary>
        /// Gets or sets the approved on.
        /// </summary>
        /// <value>The approved on.</value>
        public DateTime? ApprovedOn { get; set; }

        /// <summary>
        /// Gets or sets the delivered on.
        /// </summary>
        /// <value>The delivered on.</value>
        public DateTime? DeliveredOn { get; set; }

        /// <summary>
        /// Gets or sets the paid on.
        /// </summary>
        /// <value>The paid on.</value>
        public DateTime? PaidOn { get; set; }

        /// <summary>
        /// Gets or sets the cancelled on.
        /// </summary>
        /// <value>The cancelled on.</value>
        public DateTime? CancelledOn { get; set; }

        /// <summary>
        /// Gets or sets the sign off on.
        /// </summary>
        /// <value>The sign off on.</value>
        public DateTime? SignOffOn { get; set; }

        /// <summary>
        /// Gets or sets the shipping method.
        /// </summary>
        /// <value>The shipping method.</value>
        public string ShippingMethod { get; set; }

        /// <summary>
        /// Gets or sets the payment option.
        /// </summary>
        /// <value>The payment option.</value>
        public Lib.Enums.ServiceOrderPaymentOption PaymentOption { get; set; }

        /// <summary>
        /// Gets or sets the secondary po.
        /// </summary>
        /// <value>The secondary po.</value>
        public string SecondaryPo { get; set; }

        /// <summary>
        /// Gets or sets the site access notes.
        /// </summary>
        /// <value>The site access notes.</value>
        public string SiteAccessNotes { get; set; }

        /// <summary>
        /// Gets or sets the tracking number.
        /// </summary>
        /// <value>The tracking number.</value>
        public string TrackingNumber { get; set; }

        /// <summary>
        /// Gets or sets the sign off by.
        /// </summary>
        /// <value>The sign off by.</value>
        public int? SignOffById { get; set; }

        /// <summary>
        /// Gets or sets the vendor sign off by.
        /// </summary>
        /// <value>The vendor sign off by.</value>
        public int? VendorSignOffById { get; set; }

        /// <summary>
        /// Gets or sets the completed by.
        /// </summary>
        /// <value>The completed by.</value>
        public int? CompletedById { get; set; }

        /// <summary>
        /// Gets or sets the shipped by.
        /// </summary>
        /// <value>The shipped by.</value>
        public int? ShippedById { get; set; }

        /// <summary>
        /// Gets or sets the accepted by.
        /// </summary>
        /// <value>The accepted by.</value>
        public int? AcceptedById { get; set; }

        /// <summary>
        /// Gets or sets the approved by.
        /// </summary>
        /// <value>The approved by.</value>
        public int? ApprovedById { get; set; }

        /// <summary>
        /// Gets or sets the quality control by.
        /// </summary>
        /// <value>The quality control by.</value>
        public int? QualityControlById { get; set; }

        /// <summary>
        /// Gets or sets the invoiced by.
        /// </summary>
        /// <value>The invoiced by.</value>
        public int? InvoicedById { get; set; }

        /// <summary>
        /// Gets or sets the delivered by.
        /// </summary>
        /// <value>The delivered by.</value>
        public int? DeliveredById { get; set; }

        /// <summary>
        /// Gets or sets the paid by.
        /// </summary>
        /// <value>The paid by.</value>
        public int? PaidById { get; set; }

        /// <summary>
        /// Gets or sets the cancelled by.
        /// </summary>
        /// <value>The cancelled by.</value>
        public int? CancelledById { get; set; }

        /// <summary>
        /// Gets or sets the business from time.
        /// </summary>
        /// <value>The business from time.</value>
        public DateTime? BusinessFromTime { get; set; }

        /// <summary>
        /// Gets or sets the business to time.
        /// </summary>
        /// <value>The business to time.</value>
        public DateTime? BusinessToTime { get; set; }

        /// <summary>
        /// Gets or sets the process date option.
        /// </summary>
        /// <value>The process date option.</value>
        public Lib.Enums.ProcessDateOption ProcessDateOption { get; set; }

        /// <summary>
        /// Gets or sets the deadline date.
        /// </summary>
        /// <value>The deadline date.</value>
        public DateTime? DeadlineDate { get; set; }

        /// <summary>
        /// Gets or sets the vendor sign off on.
        /// </summary>
        /// <value>The vendor sign off on.</value>
        public DateTime? VendorSignOffOn { get; set; }

        /// <summary>
        /// Gets or sets the PrintServiceComment.
        /// </summary>
        /// <value>The PrintServiceComment.</value>
        public bool PrintServiceComment { get; set; } = true;

        /// <summary>
        /// Gets or sets the PrintPartRepairs.
        /// </summary>
        /// <value>The PrintPartRepairs.</value>
        public bool PrintPartReparis { get; set; } = true;

        /// <summary>
        /// Gets or sets the PrintSeparateMeasurement.
        /// </summary>
        /// <value>The PrintSeparateMeasurement.</value>
        public bool PrintSeparateMeasurement { get; set; } = true;

        /// <summary>
        /// Gets or sets the last updated by.
        /// </summary>
        /// <value>The last updated by.</value>
        public string LastUpdatedBy { get; set; }

        /// <summary>
        /// Gets or sets the parent order identifier.
        /// </summary>
        /// <value>The parent order identifier.</value>
        public int? ParentOrderId { get; set; }

        /// <summary>
        /// Gets or sets the data version.
        /// </summary>
        /// <value>The data version.</value>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Gets or sets the po number.
        /// </summary>
        /// <value>The po number.</value>
        public string PONumber { get; set; }

        /// <summary>
        /// Gets or sets the created by.
        /// </summary>
        /// <value>The created by.</value>
        public int CreatedById { get; set; }

        /// <summary>
        /// Gets or sets the service notes.
        /// </summary>
        /// <value>The service notes.</value>
        public string ServiceNotes { get; set; }

        /// <summary>
        /// Gets or sets the service notes visible to service providers.
        /// </summary>
        /// <value>The service notes for service providers.</value>
        public string ServicePrivateComments { get; set; }

        /// <summary>
        /// Gets or sets the return account.
        /// </summary>
        /// <value>The return account.</value>
        public string ReturnAccount { get; set; }

        /// <summary>
        /// Gets or sets the service total.
        /// </summary>
        /// <value>The service total.</value>
        public decimal? ServiceTotal { get; set; }

        /// <summary>
        /// Gets or sets the repairs total.
        /// </summary>
        /// <value>The repairs total.</value>
        public decimal? RepairsTotal { get; set; }

        /// <summary>
        /// Gets or sets the parts total.
        /// </summary>
        /// <value>The parts total.</value>
        public decimal? PartsTotal { get; set; }

        /// <summary>
        /// Parts total before any discount. It can be null for "not set", while PartsDiscountTotal
        /// is a non-nullable decimal that defaults to 0. Code that reads both should check this
        /// value for null rather than assume the two always come together.
        /// </summary>
        public decimal? PartsTotalBeforeDiscount { get; set; }

        /// <summary>
        /// Gets or sets the parts discount total.
        /// </summary>
        /// <value>The parts discount total.</value>
        public decimal PartsDiscountTotal { get; set; }

        /// <summary>
        /// Gets or sets the effective tax rate.
        /// </summary>
        /// <value>The effective tax rate.</value>
        public decimal? EffectiveTaxRate { get; set; }

        /// <summary>
        /// Gets or sets the tax amount.
        /// </summary>
        /// <value>The tax amount.</value>
        public decimal? TaxAmount { get; set; }

        /// <summary>
        /// Gets or sets the shipping fee backup.
        /// </summary>
        /// <value>The shipping fee backup.</value>
        public decimal? ShippingFeeBackup { get; set; }

        /// <summary>
        /// Gets or sets the late fee backup.
        /// </summary>
        /// <value>The late fee backup.</value>
        public decimal? LateFeeBackup { get; set; }

        /// <summary>
        /// Gets or sets the shipping fee.
        /// </summary>
        /// <value>The shipping fee.</value>
        public decimal? ShippingFee { get; set; }

        /// <summary>
        /// Gets or sets the travel charge.
        /// </summary>
        /// <value>The travel charge.</value>
        public decimal? TravelCharge { get; set; }

        /// <summary>
        /// Gets or sets the late fee.
        /// </summary>
        /// <value>The late fee.</value>
        public decimal? LateFee { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tax exempt.
        /// </summary>
        /// <value><c>true</c> if this instance is tax exempt; otherwise, <c>false</c>.</value>
        public bool IsTaxExempt { get; set; }

        /// <summary>
        /// Gets or sets the service discount.
        /// </summary>
        /// <value>The service discount.</value>
        public decimal? ServiceDiscount { get; set; }

        /// <summary>
        /// Gets or sets the grand total.
        /// </summary>
        /// <value>The grand total.</value>
        public decimal? GrandTotal { get; set; }

        /// <summary>
        /// Gets or sets the paid amount.
        /// </summary>
        /// <value>The paid amount.</value>
        public decimal? PaidAmount { get; set; }

        /// <summary>
        /// Gets or sets the remaining balance.
        /// </summary>
        /// <value>The remaining balance.</value>
        public decimal? RemainingBalance { get; set; }

        /// <summary>
        /// Gets or sets the instructions.
        /// </summary>
        /// <value>The instructions.</value>
        public string Instructions { get; set; }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>The order number.</value>
        public int ServiceOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the legacy order number.
        /// </summary>
        /// <value>The legacy order number.</value>
        public string LegacyOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the custom order number.
        /// </summary>
        /// <value>The custom order number.</value>
        public string CustomOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the shipment status.
        /// </summary>
        /// <value>The shipment status.</value>
        public Lib.Enums.ShipmentStatus ShipmentStatus { get; set; }

        /// <summary>
        /// Gets or sets the payment status.
        /// </summary>
        /// <value>The payment status.</value>
        public Lib.Enums.PaymentStatus PaymentStatus { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public Lib.Enums.ServiceOrderStatus OrderStatus { get; set; }


        /// <summary>
        /// Gets or sets the client site identifier.
        /// </summary>
        /// <value>The client site identifier.</value>
        public int? ClientSiteId { get; set; }

        /// <summary>
        /// Gets or sets the shipping address identifier.
        /// </summary>
        /// <value>The shipping address identifier.</value>
        public int? ShippingAddressId { get; set; }

        /// <summary>
        /// Gets or sets the billing address identifier.
        /// </summary>
        /// <value>The billing address identifier.</value>
        public int? BillingAddressId { get; set; }

        /// <summary>
        /// Gets or sets the owner identifier.
        /// </summary>
        /// <value>The owner identifier.</value>
        public int? OwnerId { get; set; }

        /// <summary>
        /// Gets or sets the owner department identifier.
        /// </summary>
        /// <value>The owner department identifier.</value>
        public int? OwnerDepartmentId { get; set; }

        /// <summary>
        /// Gets or sets the vendor identifier.
        /// </summary>
        /// <value>The vendor identifier.</value>
        public int? VendorId { get; set; }

        /// <summary>
        /// Gets or sets the vendor site identifier.
        /// </summary>
        /// <value>The vendor site identifier.</value>
        public int? VendorSiteId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is internal.
        /// </summary>
        /// <value><c>true</c> if this instance is internal; otherwise, <c>false</c>.</value>
        public bool Internal { get; set; }

        /// <summary>
        /// Gets or sets the service contract identifier.
        /// </summary>
        /// <value>The service contract identifier.</value>
        public int? ServiceContractId { get; set; }

        /// <summary>
        /// Gets or sets the invoice definition to use (optional)
        /// </summary>
        public int? ProviderInvoiceDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the packing list definition to use (optional)
        /// </summary>
        public int? ProviderPackingListDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [shipping fee override].
        /// </summary>
        /// <value><c>true</c> if [shipping fee override]; otherwise, <c>false</c>.</value>
        public bool ShippingFeeOverride { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [late fee override].
        /// </summary>
        /// <value><c>true</c> if [late fee override]; otherwise, <c>false</c>.</value>
        public bool LateFeeOverride { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [discount without options].
        /// </summary>
        /// <value><c>true</c> if [discount without options]; otherwise, <c>false</c>.</value>
        public bool DiscountWithoutOptions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [tax on pre discount price].
        /// </summary>
        /// <value><c>true</c> if [tax on pre discount price]; otherwise, <c>false</c>.</value>
        public bool TaxOnPreDiscountPrice { get; set; }

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        /// <value>The account number.</value>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the trade in credit.
        /// </summary>
        /// <value>The trade in credit.</value>
        public decimal? TradeInCredit { get; set; }

        /// <summary>
        /// Gets or sets the prepaid credit.
        /// </summary>
        /// <value>The prepaid credit.</value>
        public decimal? PrepaidCredit { get; set; }

        /// <summary>
        /// Gets or sets the client signature.
        /// </summary>
        /// <value>The client signature.</value>
        public byte[] ClientSignature { get; set; }

        /// <summary>
        /// Gets or sets the vendor signature.
        /// </summary>
        /// <value>The vendor signature.</value>
        public byte[] VendorSignature { get; set; }

        /// <summary>
        /// Gets or sets the invoiced on.
        /// </summary>
        /// <value>The invoiced on.</value>
        public DateTime? InvoicedOn { get; set; }

        /// <summary>
        /// Gets or sets the desired date.
        /// </summary>
        /// <value>The desired date.</value>
        public DateTime? DesiredDate { get; set; }

        /// <summary>
        /// Gets or sets the shipping option.
        /// </summary>
        /// <value>The shipping option.</value>
        public Lib.Enums.OrderShippingOption ShippingOption { get; set; }

        /// <summary>
        /// Gets or sets the created on utc.
        /// </summary>
        /// <value>The created on utc.</value>
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the created on.
        /// </summary>
        /// <value>The created on.</value>
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the client signed on.
        /// </summary>
        /// <value>The client signed on.</value>
        public DateTime? ClientSignedOn { get; set; }

        /// <summary>
        /// Gets or sets the vendor signed on.
        /// </summary>
        /// <value>The vendor signed on.</value>
        public DateTime? VendorSignedOn { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>The currency.</value>
        public int CurrencyId { get; set; }

        /// <summary>
        /// Returns true if the entity exists locally only and hasn't been submitted to the server yet
        /// </summary>
        public bool IsLocallyAdded { get; set; }

        /// <summary>
        /// Gets or sets the updated on UTC.
        /// </summary>
        /// <value>The updated on UTC.</value>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the shipping service name.
        /// </summary>
        /// <value>The shipping service name.</value>
        public string ShippingServiceName { get; set; }

        /// <summary>
        /// Gets or sets the return shipping service name.
        /// </summary>
        /// <value>The return shipping service name.</value>
        public string ReturnShippingServiceName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [on site service].
        /// </summary>
        /// <value><c>true</c> if [on site service]; otherwise, <c>false</c>.</value>
        public bool OnSiteService { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [in house service].
        /// </summary>
        /// <value><c>true</c> if [in house service]; otherwise, <c>false</c>.</value>
        public bool InHouseService { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [local pickup].
        /// </summary>
        /// <value><c>true</c> if [local pickup]; otherwise, <c>false</c>.</value>
        public bool IsLocalPickup { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ship to vendor].
        /// </summary>
        /// <value><c>true</c> if [ship to vendor]; otherwise, <c>false</c>.</value>
        public bool IsShipToVendor { get; set; }

        /// <summary>
        /// To which masterTemplate this ServiceOrder will be added.
        /// </summary>
        public int? MasterTemplateId { get; set; }

        /// <summary>
        /// Gets or sets the MasterAgreementId.
        /// </summary>
        public int? MasterAgreementId { get; set; }

        /// <summary>
        /// Gets or sets the IsBypassed.
        /// </summary>
        public bool IsBypassed { get; set; }


        /// <summary>
        /// Gets or sets the shipping address.
        /// </summary>
        /// <value>The shipping address.</value>
        public virtual MsAddress ShippingAddress { get; set; }


        /// <summary>
        /// Gets or sets the billing address.
        /// </summary>
        /// <value>The billing address.</value>
        public virtual MsAddress BillingAddress { get; set; }


        /// <summary>
        /// Gets or sets the service contract.
        /// </summary>
        /// <value>The service contract.</value>
        public virtual ServiceContract ServiceContract { get; set; }


        /// <summary>
        /// Gets or sets the client vendor.
        /// </summary>
        /// <value>The client vendor.</value>
        public virtual MsClientVendor ClientVendor { get; set; }


        /// <summary>
        /// Gets or sets the service order tasks.
        /// </summary>
        /// <value>The service order tasks.</value>
        public virtual ICollection<ServiceOrderTask> ServiceOrderTasks { get; set; }

        /// <summary>
        /// Gets or sets the service order items.
        /// </summary>
        /// <value>The service order items.</value>
        public virtual ICollection<ServiceOrderItem> ServiceOrderItems { get; set; }


        /// <summary>
        /// Gets or sets the service order parts.
        /// </summary>
        /// <value>The service order parts.</value>
        public virtual ICollection<ServiceOrderItemPart> ServiceOrderParts { get; set; }

        /// <summary>
        /// Gets or sets the employee tool selections.
        /// </summary>
        /// <value>The employee tool selections.</value>
        public virtual ICollection<Measurements.EmployeeToolSelection> EmployeeToolSelections { get; set; }
        /// <summary>
        /// Gets or sets the service order notes.
        /// </summary>
        /// <value>The service order notes.</value>
        public virtual ICollection<ServiceOrderNote> ServiceOrderNotes { get; set; }
    }
}
