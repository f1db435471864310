/*
 * Carries one asset's identifying fields: its tag, user, serial and part numbers, product, site,
 * and optional billing address and vendor site links.
 */
namespace Sydabex.Core.Shared.Models.Assets
{
    public class AssetItemView
    {
        public int AssetId { get; set; }
        public int SiteId { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        public string AssetDescription { get; set; }
        public string AssetName { get; set; }
        public string SerialNumber { get; set; }
        public string ManufacturerPartNumber { get; set; }
        public int? BillingAddressId { get; set; }
        public int ProductId { get; set; }
        public string VendorTag { get; set; }
        public int? VendorSiteId { get; set; }
    }
}
