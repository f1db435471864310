/*
 * Holds one asset record for mobile synchronization. Scalar fields cover identity, site, product,
 * purchase and depreciation figures, dates and free-text descriptors. Navigation collections lead
 * to tools, service records, vendors, tool selections and system/component links.
 * AssetServiceRecords and AssetSystems both hold AssetSystemComponent rows, so an asset can sit on
 * either side of a system/component link. It carries a DataVersion byte array and an
 * IsLocallyAdded flag, matching the IDataVersion and ILocallyAdded interfaces it declares.
 */
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Core.Entity;
using System;
using System.Collections.Generic;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class Asset : BaseEntity, IDataVersion, ILocallyAdded
    {
        /// <summary>
        /// Nullable, so null means the asset has no parent; ChildrenCount is a separate stored
        /// number and is not computed from any relation here.
        /// </summary>
        public int? ParentAssetId { get; set; }
        public int SiteId { get; set; }
        public int ProductId { get; set; }
        public int? AssetPoolId { get; set; }
        public int? LifeSpanMonths { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        public string Location { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// Salvage value, purchase cost and depreciation basis are nullable decimals, so each may
        /// be absent on its own; DepreciationMethod is a plain int with no enum type here.
        /// </summary>
        public decimal? SalvageValue { get; set; }
        public decimal? PurchaseCost { get; set; }
        public decimal? DepreciationBasis { get; set; }
        public int DepreciationMethod { get; set; }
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
        /// <summary>
        /// HasImage is stored apart from ImagePath; nothing in this class keeps the two in
        /// agreement.
        /// </summary>
        public bool HasImage { get; set; }
        public int? EnvironmentId { get; set; }
        public int? CustodianId { get; set; }
        public int? CreatedByCompanyId { get; set; }
        public int? CreatedById { get; set; }
        public int? DepartmentId { get; set; }
        public int? StationId { get; set; }

        /// <summary>
        /// Obtains or sets the name of the asset
        /// </summary>
        public string AssetName { get; set; }

        /// <summary>
        /// Obtains or sets the description of the asset
        /// </summary>
        public string AssetDescription { get; set; }

        /// <summary>
        /// Obtains or sets the maker of the asset
        /// </summary>
        public string AssetMaker { get; set; }

        /// <summary>
        /// Obtains or sets the user defined equipment Id
        /// </summary>
        public string EquipmentId { get; set; }

        public AssetRecordType RecordType { get; set; }

        public int ChildrenCount { get; set; }

        /// <summary>
        /// Opaque version bytes carried with the record; this class neither compares nor updates
        /// them.
        /// </summary>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Contains all the tools used by this asset.
        /// </summary>
        public virtual ICollection<Tool> Tools { get; set; }

        public virtual ICollection<AssetServiceRecord> AssetServiceRecords { get; set; }

        public virtual ICollection<AssetVendor> AssetVendors { get; set; }

        public virtual ICollection<EmployeeToolSelection> EmployeeToolSelections { get; set; }

        public virtual ICollection<AssetSystemComponent> AssetSystemComponents { get; set; }

        public virtual ICollection<AssetSystemComponent> AssetSystems { get; set; }

        public virtual Site Site { get; set; }

        public bool IsLocallyAdded { get; set; }
    }
}
