/*
 * Looks up the child assets of parent assets.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Assets;

namespace Sydabex.Services.Services.Assets.Interfaces
{
    public interface IAssetSystemComponentService
    {
        Task<int[]> GetChildrenIdsAsync(int parentAssetId);

        /// <summary>
        /// Batch overload: each key is a parent id and its value holds that parent's child ids.
        /// </summary>
        Task<Dictionary<int, int[]>> GetChildrenIdsAsync(int[] parentAssetIds);

        Task<List<ClientAssetView>> GetChildrenAssetViewsAsync(int[] parentAssetIds, int clientCompanyId);
    }
}
