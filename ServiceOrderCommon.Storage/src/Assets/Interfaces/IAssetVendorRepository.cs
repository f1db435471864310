/*
 * Adds to the shared int-keyed repository for AssetVendor one batch query that takes any
 * enumerable of asset ids plus one client vendor id and returns a list of ints.
 */
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Assets.Interfaces
{
    public interface IAssetVendorRepository : IBaseOrderRepository<AssetVendor>
    {
        Task<List<int>> GetNotAssignedAssetIdsAsync(IEnumerable<int> assetIds, int clientVendorId);
    }
}
