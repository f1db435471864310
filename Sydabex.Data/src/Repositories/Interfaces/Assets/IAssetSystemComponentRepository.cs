/*
 * Declares data access for links between composite and child assets, querying AssetSystemComponent
 * rows by child ids, parent ids or company, and resolving child ids for one or many parents.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared;
using Sydabex.Data.Repositories.Assets;
using Sydabex.Data.Views.Assets;
using Sydabex.Entities.Assets;
using Sydabex.Data.Persistence.BaseRepository;

namespace Sydabex.Data.Repositories.Interfaces.Assets
{
    public interface IAssetSystemComponentRepository : IRepository<AssetSystemComponent>
    {
        /// <summary>
        /// parentAssetIds defaults to null, so callers may pass only child ids and a company.
        /// </summary>
        Task<List<AssetSystemComponent>> GetCompositeAssetsAsync(int[] childAssetIds, int companyId, int[] parentAssetIds = null);

        Task<List<AssetSystemComponent>> GetByChildAssetIdsAsync(int[] assetIds);

        Task<List<AssetSystemComponent>> GetByParentAssetIds(int[] assetIds);

        Task<int[]> GetChildrenIdsAsync(int compositeAssetId);

        /// <summary>
        /// Batch form of the single-id overload, returning child id arrays keyed by parent id.
        /// </summary>
        Task<Dictionary<int, int[]>> GetChildrenIdsAsync(int[] parentAssetIds);

        Task<List<ClientAssetView>> GetChildrenAssetViewsAsync(int[] parentAssetIds, int clientCompanyId);
    }
}
