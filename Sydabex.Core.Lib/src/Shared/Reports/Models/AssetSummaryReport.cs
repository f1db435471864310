/*
 * Holds one asset label row as plain settable values, with no logic of its own. ParseUtil.ParseUrl
 * reads these public properties by reflection to fill {Name} placeholders in a template value,
 * matching names without regard to case. Renaming or removing a property therefore changes which
 * placeholders resolve; a placeholder with no matching property is left as written.
 */
using System;

namespace Sydabex.Core.Shared.Reports.Models
{
    /// <summary>
    /// One asset label row (data set "SydabexAssetServiceRecord") per service order item, with the
    /// changed identity fields already resolved over the stored ones and the label's code images.
    /// </summary>
    public class AssetSummaryReport : IBaseImage
    {
        public int ServiceOrderItemId { get; set; }

        public int AssetId { get; set; }

        public int ServiceOrderId { get; set; }

        public string SerialNumber { get; set; }

        public string SerialNumberChange { get; set; }

        public string AssetTag { get; set; }

        public string AssetTagChange { get; set; }

        public string AssetUser { get; set; }

        public string AssetUserChange { get; set; }

        public string AssetDescription { get; set; }

        public string AssetName { get; set; }

        public string EquipmentId { get; set; }

        public string LegacyIdentifier { get; set; }

        public string PartNumber { get; set; }

        public string DisplayPartNumber { get; set; }

        public string Station { get; set; }

        public string Room { get; set; }

        public string Class { get; set; }

        public string Condition { get; set; }

        public string Criticality { get; set; }

        public string AssetPool { get; set; }

        /// <summary>
        /// When ParseUrl fills a placeholder from a nullable value such as these dates, null
        /// becomes an empty string. A set date is written with the invariant culture, so it reads
        /// the same whatever the device culture.
        /// </summary>
        public DateTime? ServiceDate { get; set; }

        public DateTime? NextServiceDate { get; set; }

        public DateTime? DueDate { get; set; }

        public string ServiceLevel { get; set; }

        public string ServiceLevelCode { get; set; }

        public string NextServiceLevel { get; set; }

        public string NextServiceLevelCode { get; set; }

        public string ProviderCompany { get; set; }

        public string ProviderPhone { get; set; }

        public string ProviderTechnician { get; set; }

        public string ProviderTechnicianAlias { get; set; }

        public int? ServiceOrderNumber { get; set; }

        public string CustomOrderNumber { get; set; }

        public int? OrderItemNumber { get; set; }

        public string CertificateNumber { get; set; }

        /// <summary>
        /// This is a plain int, so a {ResultStatus} placeholder always gives a number, and an unset
        /// row gives "0" instead of empty text.
        /// </summary>
        public int ResultStatus { get; set; }

        public int? AsFoundResult { get; set; }

        public int? AsLeftResult { get; set; }

        public string ServiceNotes { get; set; }

        public int OwnerCompanyId { get; set; }

        public string OwnerCompanyName { get; set; }

        public decimal? ServiceCharge { get; set; }

        public decimal? PartsCharge { get; set; }

        public decimal? PartsChargeBeforeDiscount { get; set; }

        public decimal? RepairsCharge { get; set; }

        public string ScheduleName { get; set; }

        public string SegmentName { get; set; }

        public string NextSegmentName { get; set; }

        /// <summary>
        /// BarCode, QrCode and BarCodeString satisfy IBaseImage, which is the type ParseUrl
        /// accepts. Because BarCodeString is also a public property, a template can embed it as
        /// {BarCodeString}.
        /// </summary>
        public byte[] BarCode { get; set; }

        public byte[] QrCode { get; set; }

        public string BarCodeString { get; set; }
    }
}
