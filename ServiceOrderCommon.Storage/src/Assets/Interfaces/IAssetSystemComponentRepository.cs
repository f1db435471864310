/*
 * Adds to the shared int-keyed repository for AssetSystemComponent one batch query that maps a
 * list of asset ids to a list of int ids.
 */
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Assets.Interfaces
{
    public interface IAssetSystemComponentRepository : IBaseOrderRepository<AssetSystemComponent>
    {
        Task<List<int>> GetAssetSystemIdsAsync(List<int> assetIds);
    }
}
