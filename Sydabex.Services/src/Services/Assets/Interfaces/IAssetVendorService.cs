using System.Threading.Tasks;

namespace Sydabex.Services.Services.Assets.Interfaces
{
    /// <summary>
    /// Links assets to a vendor and stores vendor service notes.
    /// </summary>
    public interface IAssetVendorService
    {
        /// <summary>
        /// Tries the assign client vendor an asset company by finding asset by serial number in vendor site.
        /// </summary>
        /// <param name="assetId">The asset identifier.</param>
        /// <param name="clientVendorId">The client vendor identifier.</param>
        /// <param name="vendorSiteId">The vendor site identifier.</param>
        Task TryAssignAssetToVendorAsync(int assetId, int clientVendorId, int vendorSiteId);

        Task UpdateServiceTagNotesAsync(int assetVendorId, string serviceTag, string serviceNotes);
    }
}
