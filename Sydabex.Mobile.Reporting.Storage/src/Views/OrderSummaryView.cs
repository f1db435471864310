/*
 * Holds one service order item row for summary reports. It covers order and document identifiers,
 * result statuses, charges and discounts, schedule and due dates, asset and parent asset details,
 * an optional part line, two shipping address blocks and the service interval. Three members are
 * computed. Price echoes PartRepairPrice, TotalDiscount adds one contract discount chosen by
 * IsTaxable to the item discount, and GetIntervalCycleText formats IntervalCycle through the
 * ToText extension.
 */
using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Reporting.Storage.Views.Extensions;

namespace Sydabex.Mobile.Reporting.Storage.Views
{
    public sealed class OrderSummaryView : Sydabex.Database.Interfaces.IQueryView
    {
        public DateTime? CompletedOn { get; set; }
        public DateTime? ReceivedOn { get; set; }
        public string CompletedByName { get; set; }
        public int OrderId { get; set; }
        public int OrderItemId { get; set; }
        /// <summary>
        /// Nullable, so an order need not have a parent.
        /// </summary>
        public int? ParentOrderId { get; set; }
        public int? AsFoundSpecificationGroupId { get; set; }
        public int? AsLeftSpecificationGroupId { get; set; }
        public int ServiceOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }
        public string LinkedOrderNumber { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
        public string ServiceLevel { get; set; }
        public string ServiceLevelCode { get; set; }
        public string ServiceType { get; set; }
        /// <summary>
        /// ResultStatus is non-nullable, while the As-Found and As-Left pairs below are nullable.
        /// They use two enum types: ChecklistResultStatus for the status pair and
        /// ServiceResultStatus for the result pair.
        /// </summary>
        public ServiceResultStatus ResultStatus { get; set; }
        public ChecklistResultStatus? AsFoundStatus { get; set; }
        public ChecklistResultStatus? AsLeftStatus { get; set; }
        public ServiceResultStatus? AsFoundResult { get; set; }
        public ServiceResultStatus? AsLeftResult { get; set; }
        public int WorkStatus { get; set; }
        public string CustomWorkStatus { get; set; }
        public string ServiceComments { get; set; }
        public string ClientNotes { get; set; }
        public string VendorServiceNotes { get; set; }
        public decimal? ServiceCharge { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Unlike the other dates here, UpdatedOn is non-nullable, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime UpdatedOn { get; set; }
        public int? OrderItemNumber { get; set; }
        public bool IsLimited { get; set; }
        /// <summary>
        /// Both override flags are plain booleans stored beside the totals; this type never
        /// recomputes PartsTotal or RepairsTotal from them.
        /// </summary>
        public bool OverridePartsTotal { get; set; }
        public bool OverrideRepairsTotal { get; set; }
        public decimal? ServiceTotal { get; set; }
        public decimal? RepairsTotal { get; set; }
        public decimal? PartsTotal { get; set; }
        public decimal? PartsTotalBeforeDiscount { get; set; }
        public string CertificateNumber { get; set; }
        public string ScheduleName { get; set; }
        public string SegmentName { get; set; }
        public string NextSegmentName { get; set; }
        public DateTime? ServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public DateTime? OriginalDueDate { get; set; }
        public int? VendorId { get; set; }
        public string Location { get; set; }
        public string Station { get; set; }
        public string Room { get; set; }
        public string Site { get; set; }
        public int AssetId { get; set; }
        public string AssetClass { get; set; }
        public string AssetCondition { get; set; }
        public string AssetCriticality { get; set; }
        public string AssetPool { get; set; }
        public string AssetName { get; set; }
        public string AssetDescription { get; set; }
        public string AssetDocumentNumber { get; set; }
        public string AssetDocumentSection { get; set; }
        public string DocumentNumberValues { get; set; }
        public string ProductName { get; set; }
        public string ProductDescription { get; set; }
        public string AssetMaker { get; set; }
        public string CategoryName { get; set; }
        public string PartNumber { get; set; }
        public string DisplayName { get; set; }
        public string DisplayPartNumber { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string Department { get; set; }
        public string AssetUser { get; set; }
        public string EquipmentId { get; set; }
        public string LegacyIdentifier { get; set; }
        public DateTime? ActivationDate { get; set; }
        public DateTime? PurchaseDate { get; set; }
        public string Revision { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public string VendorTag { get; set; }
        public decimal? ServiceChargeBase { get; set; }
        public decimal? PartRepairPrice { get; set; }
        /// <summary>
        /// Get-only alias of PartRepairPrice; it is null whenever that is null and cannot be
        /// assigned directly.
        /// </summary>
        public decimal? Price => PartRepairPrice;
        public bool IsTaxable { get; set; }
        public decimal? Discount { get; set; }
        public decimal? ContractPartsDiscount { get; set; }
        public decimal? ContractRepairsDiscount { get; set; }
        /// <summary>
        /// Quantity, PartName, PartDescription and OrderItemPartId are all nullable, so a row need
        /// not carry a part.
        /// </summary>
        public decimal? Quantity { get; set; }
        public string PartName { get; set; }
        public string PartDescription { get; set; }
        public decimal? DeliveryCharge { get; set; }
        public decimal? TimeSpentInMinutes { get; set; }
        public bool IsHourlyPricing { get; set; }
        public int? OrderItemPartId { get; set; }
        public string SegmentOptions { get; set; }
        public string SegmentOptionsDocumentNumbers { get; set; }
        public string AsFoundSpecificationGroupName { get; set; }
        public string AsFoundSpecificationCompanyName { get; set; }
        public string AsLeftSpecificationGroupName { get; set; }
        public string AsLeftSpecificationCompanyName { get; set; }
        /// <summary>
        /// The custodian name stays as two parts; unlike DocumentView, no helper here composes a
        /// full name.
        /// </summary>
        public string CustodianFirstName { get; set; }
        public string CustodianLastName { get; set; }
        public string ParentManufacturer { get; set; }
        public string ParentLocation { get; set; }
        public string ParentManufacturerPartNumber { get; set; }
        public string ParentDisplayPartNumber { get; set; }
        public string ParentSerialNumber { get; set; }
        public string ParentAssetTag { get; set; }
        public string ParentAssetUser { get; set; }
        public string ParentDisplayName { get; set; }
        /// <summary>
        /// The AssetShipping block and the Shipping block below have the same twelve fields; this
        /// type keeps both and picks neither.
        /// </summary>
        public string AssetShippingAddress1 { get; set; }
        public string AssetShippingAddress2 { get; set; }
        public string AssetShippingFirstName { get; set; }
        public string AssetShippingLastName { get; set; }
        public string AssetShippingEmail { get; set; }
        public string AssetShippingCompany { get; set; }
        public string AssetShippingCity { get; set; }
        public string AssetShippingZip { get; set; }
        public string AssetShippingPhoneNumber { get; set; }
        public string AssetShippingFaxNumber { get; set; }
        public string AssetShippingCountry { get; set; }
        public string AssetShippingState { get; set; }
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
        public string AssetServiceNotes { get; set; }
        /// <summary>
        /// Adds Discount to the contract parts discount when IsTaxable is true, otherwise to the
        /// contract repairs discount, treating a missing contract discount as 0. Discount itself is
        /// not defaulted, so a null Discount makes the whole result null. Example: Discount 5,
        /// IsTaxable true and ContractPartsDiscount 10 give 15. Discount 5, IsTaxable false and
        /// ContractRepairsDiscount null give 5. Discount null gives null.
        /// </summary>
        public decimal? TotalDiscount => Discount + (IsTaxable ? ContractPartsDiscount : ContractRepairsDiscount).GetValueOrDefault();
        /// <summary>
        /// IntervalLength and IntervalCycle are set independently; nothing here joins them into one
        /// interval text.
        /// </summary>
        public int? IntervalLength { get; set; }
        public IntervalCycle? IntervalCycle { get; set; }
        /// <summary>
        /// Inside this class IntervalCycle names the property, so this formats the stored value:
        /// null gives null, and Day, Month and Year give those words.
        /// </summary>
        public string GetIntervalCycleText() => IntervalCycle.ToText();
    }
}
