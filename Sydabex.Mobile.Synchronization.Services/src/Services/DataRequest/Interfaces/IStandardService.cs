/*
 * Declares six standards-related Get calls. Each takes a SyncRequest body, token, domain and an
 * optional CancellationToken, and returns a RestResponse around a list of its own response type.
 */
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Assets;
using Sydabex.Sync.Models.Responses.Standards;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    public interface IStandardService
    {
        Task<RestResponse<List<StandardResponse>>> GetStandardsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<StandardGroupResponse>>> GetStandardGroupsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<SpecificationResponse>>> GetSpecificationsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// GetSpecificationToleranceAsync has a singular name but still returns a list, which can
        /// hold any number of entries.
        /// </summary>
        Task<RestResponse<List<SpecificationToleranceResponse>>> GetSpecificationToleranceAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// Asset standards and product standards are fetched by separate calls with distinct types.
        /// </summary>
        Task<RestResponse<List<AssetStandardResponse>>> GetAssetStandardsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ProductStandardResponse>>> GetProductStandardsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
    }
}
