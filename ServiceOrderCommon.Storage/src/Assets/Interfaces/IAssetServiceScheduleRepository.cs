/*
 * Adds to the shared int-keyed repository for AssetServiceSchedule one lookup that takes an asset
 * id and a vendor company id and returns a nullable int, which callers must check for null.
 */
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Assets.Interfaces
{
    public interface IAssetServiceScheduleRepository : IBaseOrderRepository<AssetServiceSchedule>
    {
        Task<int?> GetScheduleSegmentServiceSiteIdAsync(int assetId, int vendorCompanyId);
    }
}
