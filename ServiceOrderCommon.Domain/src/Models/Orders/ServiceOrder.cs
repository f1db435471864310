/*
 * Holds one service order's state: parties, site and address links, money totals and fees,
 * payment, shipment and workflow status, print settings and signatures. Create builds a new order
 * from a ClientVendor link with starting statuses and flags. The update methods keep a shipment
 * status or a signature in step with the dates and people recorded alongside it. Line items hang
 * off ServiceOrderItems, a parent order can be linked through ParentOrderId, and GetMetadata
 * yields a short key from the custom order number and vendor id.
 */
using System;
using System.Collections.Generic;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Domain.Models.Companies;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;

namespace ServiceOrderCommon.Domain.Models.Orders
{
    public class ServiceOrder : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata, IBillingAddress, IShippingAddress, IRowVersion
    {
        public int? ParentOrderId { get; set; }
        /// <summary>
        /// CreatedOn receives the local time passed to Create, while CreatedOnUtc is not set by
        /// Create and keeps its default until something else assigns it.
        /// </summary>
        public DateTime? CreatedOn { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime? InvoicedOn { get; set; }
        public DateTime? InvoicedOnUtc { get; set; }
        public DateTime LastUpdatedOn { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public string LastUpdatedBy { get; set; }
        public DateTime? CompletedOn { get; set; }
        public int CreatedById { get; set; }
        public decimal Weight { get; set; }
        public decimal Width { get; set; }
        public decimal Height { get; set; }
        public decimal Depth { get; set; }
        public string PONumber { get; set; }
        public string SecondaryPo { get; set; }
        public string CreditCardName { get; set; }
        public string CreditCardNumber { get; set; }
        public DateTime? CreditCardExpiration { get; set; }
        public string CreditCardCode { get; set; }
        public decimal? ServiceTotal { get; set; }
        public decimal? RepairsTotal { get; set; }
        public decimal? PartsTotal { get; set; }
        public decimal? PartsTotalBeforeDiscount { get; set; }
        public decimal PartsDiscountTotal { get; set; }
        public decimal IndividualPartsDiscount { get; set; }
        public decimal AdditionalPartsDiscount { get; set; }
        public decimal? EffectiveTaxRate { get; set; }
        public decimal? TaxAmount { get; set; }
        public decimal? ShippingFee { get; set; }
        public decimal? TravelCharge { get; set; }
        public decimal? LateFee { get; set; }
        public bool ShippingFeeOverride { get; set; }
        public bool LateFeeOverride { get; set; }
        public bool IsTaxExempt { get; set; }

        public decimal? ServiceDiscount { get; set; }
        public decimal? TradeInCredit { get; set; }
        public decimal? PrepaidCredit { get; set; }

        public decimal? GrandTotal { get; set; }
        public decimal? PaidAmount { get; set; }

        public decimal? RemainingBalance { get; set; }
        public bool DiscountWithoutOptions { get; set; }
        public bool TaxOnPreDiscountPrice { get; set; }
        /// <summary>
        /// These four print flags default to true for any order built with new; Create keeps three
        /// of them true but turns PrintSeparateMeasurement off.
        /// </summary>
        public bool PrintServiceComment { get; set; } = true;
        public bool PrintServiceChecklist { get; set; } = true;
        public bool PrintPartReparis { get; set; } = true;
        public bool PrintSeparateMeasurement { get; set; } = true;
        public string ReturnAccount { get; set; }
        public bool IsShippingLabelGenerated { get; set; }

        public string PaymentNotes { get; set; }

        public PaymentStatus PaymentStatus { get; set; }
        public ServiceOrderPaymentOption PaymentOption { get; set; }
        /// <summary>
        /// External payment gateway transaction id
        /// </summary>
        public string PaymentTransactionId { get; set; }
        public PaymentMethod? PaymentMethod { get; set; }

        [Obsolete]
        public int PaymentResult { get; set; }

        public int ServiceOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }

        public OrderShippingOption ShippingOption { get; set; }
        public OrderReturnOption ReturnOption { get; set; }

        public ShipmentStatus ShipmentStatus { get; set; }
        public ServiceOrderStatus OrderStatus { get; set; }
        public ServiceOrderStatus? NextOrderStatus { get; set; }
        public ServiceOrderCancelledBy ServiceOrderCancelledBy { get; set; }

        public bool HighPriority { get; set; }

        public int? ClientSiteId { get; set; }
        public int? ShippingAddressId { get; set; }
        public int? BillingAddressId { get; set; }

        public int? OwnerId { get; set; }

        public int? VendorId { get; set; }
        public int? VendorSiteId { get; set; }

        public bool Internal { get; set; }

        public ProcessDateOption ProcessDateOption { get; set; }

        public int CurrencyId { get; set; }

        public int? ServiceContractId { get; set; }

        public bool OnSiteService { get; set; }
        public bool InHouseService { get; set; }

        public bool IsLocalPickup { get; set; }
        public bool IsShipToVendor { get; set; }

        public int? MasterTemplateId { get; set; }
        public int? MasterAgreementId { get; set; }
              
        public DateTime? PaymentDueOn { get; set; }
        public DateTime? PaymentDueOnUtc { get; set; }


        public virtual Site VendorSite { get; set; }
        public virtual ClientVendor ClientVendor { get; set; }
        public virtual ServiceContract ServiceContract { get; set; }
        /// <summary>
        /// Navigation for ParentOrderId; Create sets only the id, so this stays null unless it is
        /// loaded or assigned.
        /// </summary>
        public virtual ServiceOrder ParentServiceOrder { get; set; }
        public virtual ICollection<ServiceOrderItem> ServiceOrderItems { get; set; }

        public string ServiceNotes { get; set; }
        public int? CopiedFromOrderId { get; set; }
        public string Instructions { get; set; }

        public int? OwnerDepartmentId { get; set; }
        /// <summary>
        /// Each instance gets a fresh Guid from this initializer, and Create assigns another new
        /// one in its own object initializer.
        /// </summary>
        public Guid Guid { get; set; } = Guid.NewGuid();
        public int? AutoMaintenanceTaskId { get; set; }

        public DateTime? SubmitedOn { get; set; }
        public DateTime? SubmitedOnUtc { get; set; }
        public int? SubmitedById { get; set; }
        public DateTime? DeliveredOn { get; set; }
        public DateTime? DeliveredOnUtc { get; set; }
        public int? DeliveredById { get; set; }
        public DateTime? ShippedOn { get; set; }
        public DateTime? ShippedOnUtc { get; set; }
        public int? ShippedById { get; set; }
        public bool? DecontaminatedFlag { get; set; }
        public bool? AgreeFlag { get; set; }
        public byte[] ClientSignature { get; set; }
        public byte[] VendorSignature { get; set; }
        public DateTime? ClientSignedOn { get; set; }
        public DateTime? VendorSignedOn { get; set; }

        public string GetMetadata()
        {
            // Joins the custom order number and vendor id with a pipe, e.g. A-100|7; a null
            // VendorId or CustomOrderNumber formats as an empty segment, giving A-100| for an
            // order with no vendor.
            return string.Format("{0}|{1}", CustomOrderNumber, VendorId);
        }

        public byte[] DataVersion { get; set; }

        // Essential public methods
        public static ServiceOrder Create(int employeeId, DateTime localTime, int? clientSiteId, int? vendorSiteId, int? parentOrderId, ClientVendor clientVendor, int? ownerId)
        {
            // clientVendor is dereferenced for Id, CurrencyId and both company ids, so it must not
            // be null. VendorId and CurrencyId are copied from it, and Internal is true only when
            // the client and vendor company ids match, e.g. 5 and 5 gives true, 5 and 8 gives
            // false. The order starts as New, NoActionRequired and NotShipped, with all four
            // pickup, ship-to-vendor, on-site and in-house flags on.
            return new ServiceOrder
            {
                Guid = Guid.NewGuid(),
                OrderStatus = ServiceOrderStatus.New,
                PaymentStatus = PaymentStatus.NoActionRequired,
                ShipmentStatus = ShipmentStatus.NotShipped,
                CreatedById = employeeId,
                CreatedOn = localTime,

                PrintPartReparis = true,
                PrintSeparateMeasurement = false,
                PrintServiceChecklist = true,
                PrintServiceComment = true,
                ClientSiteId = clientSiteId,
                VendorSiteId = vendorSiteId,
                OwnerId = ownerId,
                VendorId = clientVendor.Id,
                ClientVendor = clientVendor,
                ParentOrderId = parentOrderId,
                CurrencyId = clientVendor.CurrencyId,
                IsLocalPickup = true,
                IsShipToVendor = true,
                OnSiteService = true,
                InHouseService = true,
                Internal = clientVendor.ClientCompanyId == clientVendor.VendorCompanyId,
            };
        }

        public void SetShippingOption(OrderShippingOption shippingOption)
        {
            // Assigns the option alone; no fee, address or shipment status field is changed here.
            this.ShippingOption = shippingOption;
        }

        /// <summary>
        /// Sets the shipment status and stamps or clears the matching shipped or delivered fields,
        /// using changedBy and changedOn for the local values and the system clock for the UTC
        /// ones.
        /// </summary>
        public void UpdateShipmentStatus(ShipmentStatus newShipmentStatus, int changedBy, DateTime changedOn)
        {
            // The status is assigned before the switch, so a value with no case throws while the
            // new status stays assigned.
            ShipmentStatus = newShipmentStatus;

            switch (newShipmentStatus)
            {
                // Returning to NotShipped or NA clears both the delivered and the shipped stamps.
                case ShipmentStatus.NotShipped:
                case ShipmentStatus.NA:
                    DeliveredById = null;
                    DeliveredOn = null;
                    DeliveredOnUtc = null;

                    ShippedById = null;
                    ShippedOn = null;
                    ShippedOnUtc = null;

                    break;
                // Only the delivered stamps are written; any shipped stamps from an earlier call
                // stay in place.
                case ShipmentStatus.FullyDelivered:
                    DeliveredById = changedBy;
                    DeliveredOn = changedOn;
                    // The UTC value comes from DateTime.UtcNow rather than from changedOn, so a
                    // changedOn set to an earlier local time still gets the current UTC moment.
                    DeliveredOnUtc = DateTime.UtcNow;
                    break;
                // BackOrder shares the shipped stamps with FullyShipped, and each such call
                // overwrites the previous shipper and times, e.g. BackOrder on one day then
                // FullyShipped on the next keeps only the second.
                case ShipmentStatus.FullyShipped:
                case ShipmentStatus.BackOrder:
                    ShippedById = changedBy;
                    ShippedOn = changedOn;
                    ShippedOnUtc = DateTime.UtcNow;
                    break;
                default:
                    // Any enum value outside the five handled cases ends here, with the value's
                    // name as the exception's parameter name.
                    throw new ArgumentOutOfRangeException(newShipmentStatus.ToString());
            }
        }

        public void UpdateClientSignature(byte[] signature, DateTime signedOn)
        {
            // The signature bytes are stored as given; the signed-on time is set only when the
            // array is non-null and Empty() returns false, otherwise it is cleared to null.
            ClientSignature = signature;
            ClientSignedOn = signature != null && !signature.Empty() ? signedOn : (DateTime?) null;
        }

        public void UpdateVendorSignature(byte[] signature, DateTime signedOn)
        {
            // Same rule as the client signature: a null array, or one for which Empty() is true,
            // clears VendorSignedOn.
            VendorSignature = signature;
            VendorSignedOn = signature != null && !signature.Empty() ? signedOn : (DateTime?)null;
        }
    }
}
