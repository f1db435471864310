/*
 * Links one asset to a vendor site and a client vendor, storing a vendor tag and notes plus
 * local-add, data-version and update-time fields.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using System;

namespace Sydabex.Entities.Assets
{
    public class AssetVendor : BaseEntity, ILocallyAdded, IDataVersion
    {
        public int AssetId { get; set; }
        public int VendorSiteId { get; set; }
        public int ClientVendorId { get; set; }
        public string VendorTag { get; set; }
        public string VendorNotes { get; set; }

        public virtual Asset Asset { get; set; }

        public bool IsLocallyAdded { get; set; }
        public byte[] DataVersion { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
    }
}
