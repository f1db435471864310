/*
 * Generic order repository for assets, plus lookups for an asset's site and root category and the
 * child asset ids for given assets. It also returns asset item views filtered by an optional
 * company and client vendor, and service tag views for one vendor company.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Sydabex.Core.Shared.Models.Assets;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;

namespace ServiceOrderCommon.Storage.Repositories.Assets.Interfaces
{
  public interface IAssetRepository : IBaseOrderRepository<Asset>
  {
    Task<int> GetSiteIdAsync(int assetId);
    Task<int[]> GetIncludingToOrderChildAssetIdsAsync(int[] assetIds);
    Task<List<AssetItemView>> GetAssetItemViewsAsync(int[] assetIds, int? companyId = null, int? clientVendorId = null);
    Task<List<AssetServiceTagView>> GetAssetServiceTagViewListAsync(List<int> assetIds, int vendorCompanyId);
    Task<int> GetRootCategoryIdAsync(int assetId);
  }
}
