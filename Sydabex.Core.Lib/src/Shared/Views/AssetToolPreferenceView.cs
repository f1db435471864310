/*
 * Groups an asset's identifiers with its client-vendor link and optional service group, service
 * level and vendor site ids, each null when not set.
 */
namespace Sydabex.Core.Shared.Views
{
    public class AssetToolPreferenceView
    {
        public int AssetId { get; set; }

        public string AssetTag { get; set; }

        public string SerialNumber { get; set; }

        public string VendorTag { get; set; }

        public int ClientVendorId { get; set; }

        public int? ServiceGroupId { get; set; }

        public int? ServiceLevelId { get; set; }

        public int? VendorSiteId { get; set; }
    }
}
