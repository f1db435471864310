/*
 * Input for IAssetService.CreateNewAssetAsync: the product and site ids for the new asset, plus
 * free-text identifying and descriptive fields.
 */
namespace Sydabex.Services.Descriptors.Assets
{
    public sealed class AddAssetDescriptor
    {
        public int ProductId { get; set; }

        public string SerialNumber { get; set; }

        public string AssetTag { get; set; }

        public string AssetUser { get; set; }

        public int SiteId { get; set; }

        public string AssetName { get; set; }

        public string AssetDescription { get; set; }

        public string AssetMaker { get; set; }
    }
}
