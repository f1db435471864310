using System.Threading.Tasks;

namespace Sydabex.Services.Services.Assets.Interfaces
{
    /// <summary>
    /// Links assets to an agreement item by creating plan dates for them.
    /// </summary>
    public interface IAgreementAssetService
    {
        /// <summary>
        /// Creates new scheduling plan dates based on assetIds and agreement items
        /// </summary>
        /// <param name="serviceAgreementItemId">The id of the service agreement item.</param>
        /// <param name="assetIds">The asset ids collection.</param>
        Task AddAssetsToAgreementItemAsync(int serviceAgreementItemId, int[] assetIds);
    }
}
