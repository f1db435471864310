/*
 * Declares asset data access over IRepository<Asset>: asynchronous queries for client asset views
 * filtered by search text, item views, an info block, related ids and counts, keyed by asset,
 * company, service order item or master agreement ids.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Assets;
using Sydabex.Core.Shared.Models.Assets;
using Sydabex.Entities.Assets;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Assets
{
    public interface IAssetRepository : IRepository<Asset>
    {
        Task<List<ClientAssetView>> GetClientAssetViewsAsync(int clientCompanyId, string search);

        Task<List<ClientAssetView>> GetClientAssetAgreementViewsAsync(int clientCompanyId, string search);

        /// <summary>
        /// The company id is nullable, so this query accepts calls made without a company.
        /// </summary>
        Task<List<AssetItemView>> GetAssetItemViewsAsync(int[] assetIds, int? companyId);

        Task<AssetInfoBlock> GetAssetInfoBlockViewAsync(int assetId, int companyId);

        Task<int> GetAssetIdByServiceOrderItemAsync(int serviceOrderItemId);

        /// <summary>
        /// The nullable return allows for an asset that has no station id.
        /// </summary>
        Task<int?> GetStationIdByAssetAsync(int assetId);

        Task<List<ClientAssetView>> GetMasterAgreementAssetAsync(int masterAgreementId, int clientCompanyId);

        Task<int> GetCompanyIdAsync(int assetId);

        Task<List<Asset>> GetAssetsAsync(int[] assetIds, int companyId);

        Task<int> GetChildrenCountAsync(int assetId);
    }
}
