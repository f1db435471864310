/*
 * Returns one asset: its site and product, identifiers such as serial number, tag and barcode, and
 * purchase and depreciation figures. It also carries lifecycle dates, links to pool, standard,
 * environment, custodian, station and department, and its record type and status. It is data only:
 * depreciation and similar values are carried, not computed.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class AssetResponse : BaseResponse
    {
        public int SiteId { get; set; }
        public int ProductId { get; set; }
        public int? AssetPoolId { get; set; }
        public int? LifeSpanMonths { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        public string Location { get; set; }
        public string ImagePath { get; set; }
        public decimal? SalvageValue { get; set; }
        public decimal? PurchaseCost { get; set; }
        public decimal? DepreciationBasis { get; set; }
        /// <summary>
        /// DepreciationMethod is a plain int rather than an enum, so no named values are attached
        /// to it here, and it defaults to 0.
        /// </summary>
        public int DepreciationMethod { get; set; }
        /// <summary>
        /// RetirmentDate and RetirmentReason use this spelling as their public property names, so
        /// renaming them changes the names other code binds to.
        /// </summary>
        public DateTime? RetirmentDate { get; set; }
        public DateTime? PurchaseDate { get; set; }
        public DateTime? ActivationDate { get; set; }
        public bool SuppressWarrantyAlert { get; set; }
        public string RetirmentReason { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
        public string Criticality { get; set; }
        public string LegacyIdentifier { get; set; }
        public string Condition { get; set; }
        public string Class { get; set; }
        public string Barcode { get; set; }
        public string Notes { get; set; }
        public int? StandardId { get; set; }
        public bool HasImage { get; set; }
        public int? EnvironmentId { get; set; }
        public int? CustodianId { get; set; }
        public int? CreatedByCompanyId { get; set; }
        public int? CreatedById { get; set; }
        public int? StationId { get; set; }
        public int? DepartmentId { get; set; }
        public string EquipmentId { get; set; }
        public string AssetName { get; set; }
        public string AssetDescription { get; set; }
        public string AssetMaker { get; set; }
        public AssetRecordType RecordType { get; set; }
        public AssetStatus AssetStatus { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// ChildrenCount is a non-nullable count carried as sent. Nothing here keeps it in step
        /// with any list of children.
        /// </summary>
        public int ChildrenCount { get; set; }
        /// <summary>
        /// DataVersion is an opaque byte array, kept as the reference it was given.
        /// </summary>
        public byte[] DataVersion { get; set; }
    }
}
