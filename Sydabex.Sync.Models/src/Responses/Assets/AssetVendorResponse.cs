/*
 * Links an asset to a vendor site and a client-vendor record, with a vendor tag, notes and an
 * opaque DataVersion byte array.
 */
namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class AssetVendorResponse : BaseResponse
    {
        public int AssetId { get; set; }
        public int VendorSiteId { get; set; }
        public int ClientVendorId { get; set; }
        public string VendorTag { get; set; }
        public string VendorNotes { get; set; }
        public byte[] DataVersion { get; set; }
    }
}
