/*
 * Flattens one service-order item into a serializable report row: order and item ids, document and
 * service-level data, status and result codes, asset and parent-asset details, part pricing,
 * totals, shipping address and barcode images. Apart from the three Update methods, every member
 * is a plain settable property; those methods assign a barcode image and its text together so the
 * pair changes in one call. Obsolete members stay in the row but raise compiler warnings wherever
 * code uses them.
 */
using Sydabex.Core.Shared.Reports.Models;
using System;

namespace Sydabex.Report.Datasets
{
    /// <summary>
    /// Serializable marks the row for runtime serializers, which then need every field type to be
    /// serializable too; keep that true for any member added here.
    /// </summary>
    [Serializable]
    public sealed class ServiceOrderItemReport : IExtendedBaseImageReport
    {
        public int OrderId { get; set; }

        /// <summary>
        /// Nullable, unlike OrderId, so report code must allow for a missing parent order id.
        /// </summary>
        public int? ParentOrderId { get; set; }

        public int OrderItemId { get; set; }

        public int? OrderItemPartId { get; set; }

        public string CertificateNumber { get; set; }

        public string DocumentNumber { get; set; }

        public string Revision { get; set; }

        public DateTime? EffectiveDate { get; set; }

        public string DocumentSection { get; set; }

        public string ServiceLevel { get; set; } // old context-depedent service level

        public string ServiceLevelCode { get; set; } // consistent service level code

        public string ServiceType { get; set; }

        public int? OrderItemNumber { get; set; }

        public decimal? ServiceCharge { get; set; }

        public string UpdatedBy { get; set; }

        public DateTime UpdatedOn { get; set; }

        /// <summary>
        /// Still stored and serialized, but any use gives a compiler warning; the same holds for
        /// the other Obsolete members below.
        /// </summary>
        [Obsolete("Don't use it anymore")]
        public bool IsDelayedForRepairs { get; set; }

        public int WorkStatus { get; set; }

        public string CustomWorkStatus { get; set; }

        public string ServiceComments { get; set; }

        public string ClientNotes { get; set; }

        public string VendorServiceNotes { get; set; }

        // instrument related properties
        public string DisplayName { get; set; }

        public string DisplayPartNumber { get; set; }

        public string PartNumber { get; set; }

        public string AssetCustodianName { get; set; }

        /// <summary>
        /// As-found and as-left specification groups each have a name, company name and nullable
        /// id, kept side by side so a report can print both.
        /// </summary>
        public string AsFoundSpecificationGroupName { get; set; }

        public string AsFoundSpecificationCompanyName { get; set; }

        public int? AsFoundSpecificationGroupId { get; set; }

        public string AsLeftSpecificationGroupName { get; set; }

        public string AsLeftSpecificationCompanyName { get; set; }

        public int? AsLeftSpecificationGroupId { get; set; }

        public string ScheduleName { get; set; }

        public string SegmentName { get; set; }

        public string NextSegmentName { get; set; }

        /// <summary>
        /// Nullable length read alongside the IntervalCycle text; report code must allow for a null
        /// length.
        /// </summary>
        public int? IntervalLength { get; set; }

        public string IntervalCycle { get; set; }

        /// <summary>
        /// Options, their price and document numbers are strings, not decimals like the other price
        /// members, so report expressions cannot total them numerically without parsing.
        /// </summary>
        public string ServiceOptions { get; set; }

        public string ServiceOptionsPrice { get; set; }

        public string ServiceOptionsDocumentNumbers { get; set; }

        public string Location { get; set; }

        public string Station { get; set; }

        public string Room { get; set; }

        public string Site { get; set; }

        public int? VendorId { get; set; }

        public int ServiceOrderNumber { get; set; }

        public string CustomOrderNumber { get; set; }

        public string LinkedOrderNumber { get; set; }

        public int AssetId { get; set; }

        public string AssetName { get; set; }

        public string AssetClass { get; set; }

        public string AssetCondition { get; set; }

        public string AssetCriticality { get; set; }

        public string AssetPool { get; set; }

        public string AssetDescription { get; set; }

        public string AssetDocumentNumber { get; set; }

        public string AssetDocumentSection { get; set; }

        public string DocumentNumberValues { get; set; }

        public string ProductName { get; set; }

        public string ProductDescription { get; set; }

        public string AssetMaker { get; set; }

        public string CategoryName { get; set; }

        public string VendorTag { get; set; }

        /// <summary>
        /// Status and result codes are raw integers, not enums, so mapping them to labels is left
        /// to the report; the as-found and as-left ones may be null, ResultStatus may not.
        /// </summary>
        public int? AsFoundStatus { get; set; }

        public int? AsLeftStatus { get; set; }

        public int? AsFoundResult { get; set; }

        public int? AsLeftResult { get; set; }

        public int ResultStatus { get; set; }

        public DateTime? ServiceDate { get; set; }

        public DateTime? OriginalDueDate { get; set; }

        public DateTime? NextServiceDate { get; set; }

        public string AssetTag { get; set; }

        public string Department { get; set; }

        public string AssetUser { get; set; }

        public string EquipmentId { get; set; }

        public string LegacyIdentifier { get; set; }

        public DateTime? ActivationDate { get; set; }

        public DateTime? PurchaseDate { get; set; }

        /// <summary>
        /// Parent members repeat the asset identity fields (manufacturer, location, part numbers,
        /// serial number, tag, user, display name) for the parent asset, all as strings.
        /// </summary>
        public string ParentManufacturer { get; set; }

        public string ParentLocation { get; set; }

        public string ParentManufacturerPartNumber { get; set; }

        public string ParentDisplayPartNumber { get; set; }

        public string ParentSerialNumber { get; set; }

        public string ParentAssetTag { get; set; }

        public string ParentAssetUser { get; set; }

        public string ParentDisplayName { get; set; }

        // parts related properties
        public string PartName { get; set; }

        public string PartDescription { get; set; }

        public bool IsTaxable { get; set; }

        public bool IsLimited { get; set; }

        /// <summary>
        /// Part pricing inputs are nullable decimals; this class computes nothing from quantity,
        /// discount, price or time, so PartsTotal and the other totals must be set directly.
        /// </summary>
        public decimal? Quantity { get; set; }

        public decimal? Discount { get; set; }

        public decimal? Price { get; set; }

        public decimal? TimeSpentInMinutes { get; set; }

        public bool IsHourlyPricing { get; set; }

        public decimal? DeliveryCharge { get; set; }

        public string SerialNumber { get; set; }

        public decimal? PartRepairCharges { get; set; }

        public decimal? PartRepairPrice { get; set; }

        /// <summary>
        /// Override flags are carried as data only; nothing here applies them to PartsTotal or
        /// RepairsTotal.
        /// </summary>
        public bool OverridePartsTotal { get; set; }

        public bool OverrideRepairsTotal { get; set; }

        public DateTime? CompletedOn { get; set; }

        public DateTime? ReceivedOn { get; set; }

        [Obsolete("Don't use it anymore")]
        public DateTime? FulfilledOn { get; set; }

        public string CompletedByName { get; set; }

        [Obsolete("Don't use it anymore")]
        public string FulfilledByName { get; set; }

        public decimal? ServiceChargeBase { get; set; }

        /// <summary>
        /// QR code image bytes only; unlike the barcodes it has no paired text property or Update
        /// method.
        /// </summary>
        public byte[] QrCode { get; set; }

        public byte[] BarCode { get; set; }

        public string BarCodeString { get; set; }

        /// <summary>
        /// Sets the barcode image and its text in one call so they stay a pair; the array reference
        /// is stored as passed, so later changes to that array show in the row.
        /// </summary>
        public void UpdateBarcodeData(byte[] barcode, string barCodeString)
        {
            BarCode = barcode;
            BarCodeString = barCodeString;
        }

        public decimal? ServiceTotal { get; set; }

        public decimal? RepairsTotal { get; set; }

        public decimal? PartsTotal { get; set; }

        public decimal? PartsTotalBeforeDiscount { get; set; }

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

        [Obsolete("Don't use it anymore")]
        public int ReportRevision { get; set; }

        public string AssetServiceNotes { get; set; }

        /// <summary>
        /// Second and third barcode images; their text goes in BarCodeString2 and BarCodeString3.
        /// </summary>
        public byte[] BarCode2 { get; set; }

        public byte[] BarCode3 { get; set; }

        // can't use BarCode2String and BarCode3String
        public string BarCodeString2 { get; set; }

        public string BarCodeString3 { get; set; }

        /// <summary>
        /// Same pairing as UpdateBarcodeData, for the second barcode image and its text.
        /// </summary>
        public void UpdateBarcode2Data(byte[] barcode, string barCodeString)
        {
            BarCode2 = barcode;
            BarCodeString2 = barCodeString;
        }

        public void UpdateBarcode3Data(byte[] barcode, string barCodeString)
        {
            BarCode3 = barcode;
            BarCodeString3 = barCodeString;
        }
    }
}
