/*
 * Domain entities for tracked measurement equipment and its service history. An Asset belongs to a
 * site and a product, may point to a standard, station and environment, and carries collections of
 * service records and vendor links. AssetServiceRecord points back to its asset through AssetId.
 * It keeps its own copies of serial number, tag, user, name and description beside the changed
 * values, so these are held apart from the asset's current ones. Both classes are plain property
 * bags with no persistence logic of their own.
 */
namespace MeasurementCommon.Domain.Models.Assets
{
    using MeasurementCommon.Domain.Models.Companies;
    using MeasurementCommon.Domain.Models.Catalog;
    using MeasurementCommon.Domain.Models.Standards;
    using MeasurementCommon.Domain.Models.Certification;

    using System;
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using Environment = MeasurementCommon.Domain.Models.Environment;
    using System.Collections.Generic;

    /// <summary>
    /// Asset keeps each searchable identifier twice, as the entered value and a separate Search
    /// copy. Nothing in this class keeps the Search fields in step with SerialNumber, AssetTag or
    /// EquipmentId.
    /// </summary>
    public class Asset : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata, IDeleted, IInserted, IChangeReason
    {
        public int SiteId { get; set; }
        public int ProductId { get; set; }
        public string SerialNumber { get; set; }
        public string SearchSerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string SearchAssetTag { get; set; }
        public string AssetUser { get; set; }
        public string Location { get; set; }
        public DateTime? RetirmentDate { get; set; }
        public string EquipmentId { get; set; }
        public string SearchEquipmentId { get; set; }
        /// <summary>
        /// StandardId, CustodianId and StationId are nullable, so an asset may have none of them.
        /// SiteId and ProductId are non-nullable ints and default to 0 when not assigned.
        /// </summary>
        public int? StandardId { get; set; }
        public int? CustodianId { get; set; }
        public int? StationId { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsInserted { get; set; }
        public string LastSystemChangeReason { get; set; }

        public string AssetName { get; set; }
        public string AssetDescription { get; set; }
        public string AssetMaker { get; set; }

        public byte[] DataVersion { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public virtual Station Station { get; set; }
        public int? EnvironmentId { get; set; }
        /// <summary>
        /// Environment names the domain type given by the using alias, not System.Environment from
        /// the System import.
        /// </summary>
        public virtual Environment Environment { get; set; }
        public virtual Site Site { get; set; }
        public virtual Product Product { get; set; }
        public virtual Standard Standard { get; set; }
        public virtual ICollection<AssetServiceRecord> AssetServiceRecords { get; set; }
        public virtual ICollection<AssetVendor> AssetVendors { get; set; }
        /// <summary>
        /// Joins six fields with '|' in fixed order, and a null string becomes empty. For example,
        /// SerialNumber "S1", AssetTag null, AssetUser "Lab", EquipmentId null, SiteId 3 and
        /// ProductId 7 yield "S1||Lab||3|7".
        /// </summary>
        public string GetMetadata()
        {
            return $"{SerialNumber}|{AssetTag}|{AssetUser}|{EquipmentId}|{SiteId}|{ProductId}";
        }
    }

    public class AssetServiceRecord : BaseMeasurementCommonEntity<int>
    {
        /// <summary>
        /// The initializer gives each new instance a fresh Guid, and the public setter lets any
        /// later assignment replace it.
        /// </summary>
        public System.Guid Guid { get; set; } = Guid.NewGuid();
        public int? ServiceOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }
        public int? OrderItemNumber { get; set; }
        public string CertificateNumber { get; set; }
        /// <summary>
        /// ResultStatus, AsFoundResult and AsLeftResult share one enum type, so each record holds
        /// three independent outcomes.
        /// </summary>
        public AssetServiceResultStatus ResultStatus { get; set; }
        public AssetServiceResultStatus AsFoundResult { get; set; }
        public AssetServiceResultStatus AsLeftResult { get; set; }
        public DateTime? ServiceDate { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        /// <summary>
        /// The Change fields are separate strings beside SerialNumber, AssetTag and AssetUser, and
        /// nothing here ties them to the Asset's own values.
        /// </summary>
        public string AssetTagChange { get; set; }
        public string AssetUserChange { get; set; }
        public string ServiceNotes { get; set; }
        public string SerialNumberChange { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string ProviderTechnician { get; set; }
        public string ProviderPhone { get; set; }
        public string ProviderCompany { get; set; }
        public string ServiceLevel { get; set; }
        public string ServiceLevelCode { get; set; }
        public string NextServiceLevel { get; set; }
        public string NextServiceLevelCode { get; set; }
        public string AssetName { get; set; }
        public string AssetDescription { get; set; }

        /// <summary>
        /// Charges are nullable decimals, so an unset charge (null) stays distinct from a charge of
        /// 0.
        /// </summary>
        public decimal? PartsCharge { get; set; }
        public decimal? PartsChargeBeforeDiscount { get; set; }
        public decimal? ServiceCharge { get; set; }
        public decimal? RepairsCharge { get; set; }

        /// <summary>
        /// AssetId is a non-nullable int, so each record always holds one asset id; Asset is the
        /// matching navigation.
        /// </summary>
        public int AssetId { get; set; }
        public virtual Asset Asset { get; set; }

        public byte[] DataVersion { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public string SegmentName { get; set; }
        public string ScheduleName { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsInserted { get; set; }
        public int? ServiceScheduleSegmentId { get; set; }
        public int? ForwardSegmentId { get; set; }
        public bool ForwardNextService { get; set; }
    }
}
