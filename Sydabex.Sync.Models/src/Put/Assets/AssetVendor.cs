/*
 * Links an asset to a vendor site and a client vendor record, with vendor notes and a tag.
 */
namespace Sydabex.Sync.Models.Put.Assets
{
    public sealed class AssetVendor : PutBase
    {
        public int AssetId { get; set; }
        public int VendorSiteId { get; set; }
        public int ClientVendorId { get; set; }

        public string VendorNotes { get; set; }
        public string VendorTag { get; set; }
    }
}
