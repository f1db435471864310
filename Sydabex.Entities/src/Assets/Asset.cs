/*
 * Holds one tracked asset record: its identifying strings, where it sits (site, department,
 * station, environment, custodian, pool), purchase and depreciation figures, retirement data and a
 * record type. Most optional links are a nullable id declared beside a navigation property of
 * matching name, and the collections reach its service records, tools, standards, areas,
 * attributes, vendors, system links, agreement items and service forecasts. The byte-array data
 * version and the locally-added flag implement IDataVersion and ILocallyAdded.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Price;
using Sydabex.Entities.Products;
using Sydabex.Entities.Schedules;
using Sydabex.Entities.Sites;
using System;
using System.Collections.Generic;

namespace Sydabex.Entities.Assets
{
    public class Asset : BaseEntity, IDataVersion, ILocallyAdded
    {
        #region Properties

        /// <summary>
        /// Nullable, so a top-level asset leaves it null; only the id is declared here, with no
        /// parent navigation property or children collection.
        /// </summary>
        public int? ParentAssetId { get; set; }
        /// <summary>
        /// Not nullable: every asset row carries a site id and a product id, and an unset one reads
        /// as 0.
        /// </summary>
        public int SiteId { get; set; }
        public int ProductId { get; set; }
        public int? AssetPoolId { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        public string EquipmentId { get; set; }
        public string Location { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// Money figures are nullable decimals, so an unknown cost stays null instead of being read
        /// as 0.
        /// </summary>
        public decimal? SalvageValue { get; set; }
        public decimal? PurchaseCost { get; set; }
        public decimal? DepreciationBasis { get; set; }
        /// <summary>
        /// A plain int rather than an enum, so any integer is accepted here.
        /// </summary>
        public int DepreciationMethod { get; set; }
        /// <summary>
        /// Counted in months, so a five-year life is 60; null when no life span is recorded.
        /// </summary>
        public int? LifeSpanMonths { get; set; }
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
        public int? DepartmentId { get; set; }
        public int? StationId { get; set; }
        public string AssetName { get; set; }
        public string AssetDescription { get; set; }
        public string AssetMaker { get; set; }
        public AssetRecordType RecordType { get; set; }
        /// <summary>
        /// A stored number, not computed from any collection in this class, so it changes only when
        /// assigned.
        /// </summary>
        public int ChildrenCount { get; set; }

        /// <summary>
        /// Gets or sets the data version (should be marked with [Timestamp] attribute for concurrency check).
        /// </summary>
        public byte[] DataVersion { get; set; }
        public bool IsDeleted { get; set; }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Navigation properties are virtual, so a subclass such as a lazy-loading proxy can
        /// override them.
        /// </summary>
        public virtual Employee Custodian { get; set; }

        public virtual Department Department { get; set; }

        public virtual Station Station { get; set; }
        public virtual Sites.Environment Environment { get; set; }

        public virtual Product Product { get; set; }

        public virtual Site Site { get; set; }

        public virtual AssetPool AssetPool { get; set; }

        public virtual ICollection<AssetServiceRecord> AssetServiceRecords { get; set; }

        public virtual ICollection<Tool> Tools { get; set; }

        public virtual ICollection<AssetStandard> AssetStandards { get; set; }

        public virtual ICollection<AssetArea> AssetAreas { get; set; }

        public virtual ICollection<AssetAttribute> AssetAttributes { get; set; }

        public virtual ICollection<AssetVendor> AssetVendors { get; set; }

        /// <summary>
        /// AssetSystemComponents and AssetSystems both hold AssetSystemComponent rows as two
        /// separate relationships to the same type, so each must map to its own key on that type.
        /// </summary>
        public virtual ICollection<AssetSystemComponent> AssetSystemComponents { get; set; }

        public virtual ICollection<AssetSystemComponent> AssetSystems { get; set; }

        public virtual ICollection<ServiceAgreementItem> ServiceAgreementItems { get; set; }

        public virtual ICollection<AssetServiceForecast> AssetServiceForecasts { get; set; }

        #endregion

        #region ILocallyAdded implementation

        /// <summary>
        /// Implements ILocallyAdded.
        /// </summary>
        public bool IsLocallyAdded { get; set; }

        #endregion
    }
}
