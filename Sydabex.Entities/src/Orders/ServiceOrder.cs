/*
 * Models a service order between a client and a vendor: its numbers, status stamps with the
 * employee behind each, money totals, shipping and signature data, and links to items, tasks,
 * notes, contract and templates. Create builds a new order already in the Submitted, Unpaid and
 * ShipmentNotSent states. It copies vendor and currency from the given ClientVendor and then calls
 * UpdateInternal to derive the Internal flag. Each of the other instance methods rewrites a small
 * group of related fields together, such as a signature with its signing time or the four
 * work-location flags.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Price;
using Sydabex.Entities.Sites;
using System;
using System.Collections.Generic;

namespace Sydabex.Entities.Orders
{
    /// <summary>
    /// Describes service orders relation between provider and client
    /// </summary>
    public class ServiceOrder : BaseEntity, IDataVersion, ILocallyAdded, IUpdatedOnUtc
    {
        #region Properties

        /// <summary>
        /// Create sets this to a fresh random Guid; it is separate from ServiceOrderNumber, which
        /// the caller supplies.
        /// </summary>
        public Guid Guid { get; set; }

        public DateTime LastUpdatedOn { get; set; }

        /// <summary>
        /// Create fills this local-time stamp and SubmittedOnUtc from two separate clock reads, so
        /// they can differ by a tick beyond the time-zone offset.
        /// </summary>
        public DateTime? SubmitedOn { get; set; }
        public DateTime? SubmittedOnUtc { get; set; }
        public int? SubmittedById { get; set; }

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
        public string SecondaryPo { get; set; }

        public bool PrintServiceComment { get; set; } = true;

        public bool PrintPartReparis { get; set; } = true;

        public bool PrintSeparateMeasurement { get; set; } = true;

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


        public DateTime? BusinessFromTime { get; set; }
        public DateTime? BusinessToTime { get; set; }

        public ProcessDateOption ProcessDateOption { get; set; }
        public DateTime? DeadlineDate { get; set; }

        //signature info
        public DateTime? VendorSignOffOn { get; set; }

        public string LastUpdatedBy { get; set; }
        public int? ParentOrderId { get; set; }

        /// <summary>
        /// Byte array exposed for IDataVersion; nothing in this class reads or assigns it.
        /// </summary>
        public byte[] DataVersion { get; set; }

        public string PONumber { get; set; }
        public int CreatedById { get; set; }

        public string ServiceNotes { get; set; }
        public string ServicePrivateComments { get; set; }

        public string ReturnAccount { get; set; }


        public decimal? ServiceTotal { get; set; }
        public decimal? RepairsTotal { get; set; }
        public decimal? PartsTotal { get; set; }
        public decimal? PartsTotalBeforeDiscount { get; set; }
        public decimal PartsDiscountTotal { get; set; }
        public decimal? EffectiveTaxRate { get; set; }
        public decimal? TaxAmount { get; set; }
        
        public decimal? ShippingFeeBackup { get; set; }
        public decimal? LateFeeBackup { get; set; }

        public decimal? ShippingFee { get; set; }
        public decimal? TravelCharge { get; set; }
        public decimal? LateFee { get; set; }

        public bool IsTaxExempt { get; set; }
        public bool IsBypassed { get; set; }


        public decimal? ServiceDiscount { get; set; }
        public decimal? GrandTotal { get; set; }
        public decimal? PaidAmount { get; set; }
        public decimal? RemainingBalance { get; set; }

        public string Instructions { get; set; }
        /// <summary>
        /// Copied from the nextOrderNumber argument of Create; no uniqueness check happens here, so
        /// keeping numbers distinct rests on the caller.
        /// </summary>
        public int ServiceOrderNumber { get; set; }
        public string LegacyOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }

        public ShipmentStatus ShipmentStatus { get; set; }
        public PaymentStatus PaymentStatus { get; set; }
        public ServiceOrderStatus OrderStatus { get; set; }


        public int? ClientSiteId { get; set; }
        public int? ShippingAddressId { get; set; }
        public int? BillingAddressId { get; set; }
        public int? OwnerId { get; set; }
        public int? OwnerDepartmentId { get; set; }
        /// <summary>
        /// Create stores clientVendor.Id here alongside the ClientVendor navigation, so both start
        /// out pointing at the same record.
        /// </summary>
        public int? VendorId { get; set; }
        public int? VendorSiteId { get; set; }

        /// <summary>
        /// Computed by UpdateInternal, which Create calls once; it is not refreshed when sites or
        /// vendor change later, so code that changes them calls UpdateInternal again to keep it in
        /// step.
        /// </summary>
        public bool Internal { get; set; }

        public int? ServiceContractId { get; set; }
        public int? ProviderInvoiceDefinitionId { get; set; }
        public int? ProviderPackingListDefinitionId { get; set; }
        public bool ShippingFeeOverride { get; set; }
        public bool LateFeeOverride { get; set; }

        public bool DiscountWithoutOptions { get; set; }

        public bool TaxOnPreDiscountPrice { get; set; }

        public string AccountNumber { get; set; }


        public decimal? TradeInCredit { get; set; }
        public decimal? PrepaidCredit { get; set; }


        //this is the byte for the signature.. not the hash!
        public byte[] ClientSignature { get; set; }
        /// <summary>
        /// UpdateSigningInformation writes this together with VendorSignedOn; the client pair is
        /// ClientSignature with ClientSignedOn.
        /// </summary>
        public byte[] VendorSignature { get; set; }

        public DateTime? InvoicedOn { get; set; }

        public DateTime? DesiredDate { get; set; }

        public Core.Lib.Enums.OrderShippingOption ShippingOption { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// When set through UpdateSigningInformation this is null whenever ClientSignature is null
        /// or empty, whatever date was passed.
        /// </summary>
        public DateTime? ClientSignedOn { get; set; }

        public DateTime? VendorSignedOn { get; set; }

        /// <summary>
        /// Create copies this from clientVendor.CurrencyId, so a new order uses the currency of its
        /// client-vendor link.
        /// </summary>
        public int CurrencyId { get; set; }

        public bool IsLocallyAdded { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        //shipping
        public string ShippingServiceName { get; set; }
        public string ReturnShippingServiceName { get; set; }

        public bool OnSiteService { get; set; }
        public bool InHouseService { get; set; }
        /// <summary>
        /// Create starts all four work-location flags as true; UpdateWorkLocation replaces them as
        /// one group.
        /// </summary>
        public bool IsLocalPickup { get; set; }
        public bool IsShipToVendor { get; set; }

        /// <summary>
        /// Written by UpdateMasterTemplate; a null argument clears the link to the MasterTemplate
        /// ServiceGroup.
        /// </summary>
        public int? MasterTemplateId { get; set; }
        public int? CopiedFromOrderId { get; set; }
        public int? AutoMaintenanceTaskId { get; set; }

        public bool? DecontaminatedFlag { get; set; }
        public bool? AgreeFlag { get; set; }

        public int? MasterAgreementId { get; set; }
        public int? WorkflowId { get; set; }
        public int? RequestWorkflowId { get; set; }

        #endregion

        #region Navigation Properties

        public virtual ICollection<ServiceOrderItem> ServiceOrderItems { get; set; }
        public virtual ICollection<ServiceOrderTask> ServiceOrderTasks { get; set; }
        public virtual ICollection<ServiceOrderAssignment> ServiceOrderAssignments { get; set; }
        public virtual ICollection<ServiceOrderItemPart> ServiceOrderParts { get; set; }
        public virtual ICollection<ServiceOrderNote> ServiceOrderNotes { get; set; }


        public virtual Currency Currency { get; set; }

        public virtual Site VendorSite { get; set; }

        public virtual ClientVendor ClientVendor { get; set; }

        public virtual Employee Owner { get; set; }

        public virtual Employee AcceptedBy { get; set; }
        public virtual Employee SignOffBy { get; set; }
        public virtual Employee VendorSignOffBy { get; set; }
        
        public virtual Employee CompletedBy { get; set; }
        public virtual Employee ShippedBy { get; set; }

        public virtual Employee ApprovedBy { get; set; }
        public virtual Employee InvoicedBy { get; set; }
        public virtual Employee QualityControlBy { get; set; }
        public virtual Employee DeliveredBy { get; set; }

        public virtual Employee PaidBy { get; set; }

        public virtual Employee CancelledBy { get; set; }




        public virtual Department OwnerDepartment { get; set; }

        public virtual Sydabex.Entities.Commons.Address BillingAddress { get; set; }
        public virtual Sydabex.Entities.Commons.Address ShippingAddress { get; set; }

        public virtual ServiceContract ServiceContract { get; set; }


        public virtual ReportDefinition ProviderPackingListDefinition { get; set; }
        public virtual ReportDefinition ProviderInvoiceDefinition { get; set; }


        public virtual Site ClientSite { get; set; }




        public virtual Employee CreatedBy { get; set; }
        public virtual Employee SubmittedBy { get; set; }

        /// <summary>
        /// MasterTemplate
        /// </summary>
        public virtual ServiceGroup MasterTemplate { get; set; }

        public virtual ServiceAgreement MasterAgreement { get; set; }
        #endregion

        #region Virtual Methods

        /// <summary>
        /// Stores a vendor or client signature, chosen by isVendor, together with its signing time.
        /// The time is kept only when the signature has at least one byte. For a null or empty
        /// array the time becomes null, while the array itself is still stored as given. Example:
        /// an empty array with signedOn set and isVendor true leaves VendorSignedOn null and
        /// VendorSignature empty. The other party's fields are untouched.
        /// </summary>
        public void UpdateSigningInformation(byte[] signature, DateTime? signedOn, bool isVendor)
        {
            var signature_signedOn = (signature == null || signature.Length == 0) ? null : signedOn;

            if (isVendor)
            {
                VendorSignedOn = signature_signedOn;

                VendorSignature = signature;
            }
            else
            {

                ClientSignedOn = signature_signedOn;

                ClientSignature = signature;
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Builds a new order in the submitted state. clientVendor must not be null, because its
        /// Id, CurrencyId, ClientCompanyId and VendorCompanyId are read; a null argument throws
        /// NullReferenceException before anything is returned. employeeId is stored as both creator
        /// and submitter, and nothing is saved here.
        /// </summary>
        public static ServiceOrder Create(
            int nextOrderNumber,
            string customOrderNumber,
            int employeeId,
            int? clientSiteId,
            int? vendorSiteId,
            int? parentOrderId,
            ClientVendor clientVendor,
            bool vendorIsSelected,
            int? ownerId
            )
        {
            // The initializer takes local and UTC stamps from separate clock reads and starts
            // every work-location flag as true. It turns PrintSeparateMeasurement off, overriding
            // that property's default of true. Fields not listed keep their property or type
            // defaults.
            var order = new ServiceOrder()
            {

                Guid = Guid.NewGuid(),
                OrderStatus = ServiceOrderStatus.Submitted,
                ServiceOrderNumber = nextOrderNumber,
                CustomOrderNumber = customOrderNumber,
                PaymentStatus = PaymentStatus.Unpaid,
                ShipmentStatus = ShipmentStatus.ShipmentNotSent,

                CreatedById = employeeId,

                SubmitedOn = DateTime.Now,

                PrintPartReparis = true,
                PrintSeparateMeasurement = false,
                PrintServiceComment = true,


                ClientSiteId = clientSiteId,
                VendorSiteId = vendorSiteId,
                OwnerId = ownerId,
                VendorId = clientVendor.Id,
                ClientVendor = clientVendor,
                ParentOrderId = parentOrderId,
                CurrencyId = clientVendor.CurrencyId,
                CreatedOnUtc = DateTime.UtcNow,
                CreatedOn = DateTime.Now,

                SubmittedById = employeeId,
                SubmittedOnUtc = DateTime.UtcNow,

                IsLocalPickup = true,
                IsShipToVendor = true,

                OnSiteService = true,
                InHouseService = true

            };

            // Runs after the initializer because the two company ids come from clientVendor and
            // are not stored on the order itself.
            order.UpdateInternal(clientVendor.ClientCompanyId, clientVendor.VendorCompanyId, vendorIsSelected);

            return order;
        }

        /// <summary>
        /// Internal is true only when the client and vendor company ids match and a vendor is
        /// selected. Example: ids 7 and 7 with vendorIsSelected true give true; 7 and 7 with false,
        /// or 7 and 9 with true, give false.
        /// </summary>
        public void UpdateInternal(int clientCompanyId, int vendorCompanyId, bool vendorIsSelected)
        {
            Internal = (clientCompanyId == vendorCompanyId) && vendorIsSelected;
        }

        /// <summary>
        /// Assigns all four flags in one call, so a caller passes a flag's current value to keep it
        /// unchanged; no combination is rejected.
        /// </summary>
        public void UpdateWorkLocation(bool onSiteService, bool inHouseService, bool isLocalPickup, bool isShipToVendor)
        {
            OnSiteService = onSiteService;
            InHouseService = inHouseService;

            IsLocalPickup = isLocalPickup;
            IsShipToVendor = isShipToVendor;
        }

        public void UpdateMasterTemplate(int? serviceGroupId)
        {
            MasterTemplateId = serviceGroupId;
        }

        /// <summary>
        /// Plain setter for ShippingOption; no other shipping field changes with it.
        /// </summary>
        public void SetShippingOption(OrderShippingOption shippingOption)
        {
            ShippingOption = shippingOption;
        }

        #endregion
    }
}
