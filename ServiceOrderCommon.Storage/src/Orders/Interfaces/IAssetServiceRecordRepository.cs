/*
 * Adds to the shared int-keyed repository for AssetServiceRecord one batch query that takes a list
 * of asset ids and returns AssetServiceRecord entities.
 */
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Interfaces
{
    public interface IAssetServiceRecordRepository : IBaseOrderRepository<AssetServiceRecord>
    {
        Task<List<AssetServiceRecord>> GetLastByAssetIdsAsync(List<int> assetIds);
    }
}
