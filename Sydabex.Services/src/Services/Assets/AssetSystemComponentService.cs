/*
 * Passes parent–child asset queries straight to the component repository, handing back its tasks
 * without awaiting them. Queries cover a single parent, batches of parents and client-scoped child
 * asset views; none of them changes data.
 */
namespace Sydabex.Services.Services.Assets
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Data.Views.Assets;
    using Sydabex.Services.Services.Assets.Interfaces;

    internal sealed class AssetSystemComponentService : IAssetSystemComponentService
    {
        private readonly IUnitOfWork _uow;

        public AssetSystemComponentService(
            IUnitOfWork uow)
        {
            _uow = uow;
        }

        public Task<int[]> GetChildrenIdsAsync(int parentAssetId)
        {
            return _uow.AssetSystemComponentRepository.GetChildrenIdsAsync(parentAssetId);
        }

        /// <summary>
        /// Batch overload: the dictionary maps each parent id to the ids of its children.
        /// </summary>
        public Task<Dictionary<int, int[]>> GetChildrenIdsAsync(int[] parentAssetIds)
        {
            return _uow.AssetSystemComponentRepository.GetChildrenIdsAsync(parentAssetIds);
        }

        public Task<List<ClientAssetView>> GetChildrenAssetViewsAsync(int[] parentAssetIds, int clientCompanyId)
        {
            return _uow.AssetSystemComponentRepository.GetChildrenAssetViewsAsync(parentAssetIds, clientCompanyId);
        }
    }
}
