/*
 * Entity tying an asset to a vendor site and a client vendor, holding integer ids alongside
 * navigation properties, and redeclaring audit timestamps and a row-version byte array.
 */
using MeasurementCommon.Domain.Models.Clients;
using MeasurementCommon.Domain.Models.Companies;
using Sydabex.Core.Entities;
using System;

namespace MeasurementCommon.Domain.Models.Assets
{
    public class AssetVendor : BaseMeasurementCommonEntity<int>, IRowVersion
    {
        public int AssetId { get; set; }
        public int VendorSiteId { get; set; }
        public int ClientVendorId { get; set; }
        public string VendorTag { get; set; }
        public virtual Asset Asset { get; set; }
        public virtual Site VendorSite { get; set; }
        public virtual ClientVendor ClientVendor { get; set; }

        /*Implementacion del Patron IRowVersion*/
        public new DateTime CreatedOnUtc { get; set; }
        public new DateTime UpdatedOnUtc { get; set; }
        public new byte[] DataVersion { get; set; }
    }
}
