/*
 * Retrieves standard-related sync data: standards, standard groups, specifications with their
 * tolerances, and asset and product standard links. Each method hands the caller's token to the
 * injected IRestService, appends a fixed /api/sync path to the base URL composed from the domain,
 * and POSTs the SyncRequest body as application/json. The typed response is returned unchecked,
 * and the cancellation token is forwarded to the POST. Calls are independent of one another apart
 * from the shared rest service.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Assets;
using Sydabex.Sync.Models.Responses.Standards;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    internal sealed class StandardService : IStandardService
    {
        /// <summary>
        /// Shared by all methods; the token is set on it right before each POST.
        /// </summary>
        private readonly IRestService _restService;

        public StandardService(IRestService restService)
        {
            _restService = restService;
        }

        public async Task<RestResponse<List<StandardResponse>>> GetStandardsAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            // Must precede PostAsync so the request is made after this call's token has been
            // handed over.
            _restService.AddToken(token);
            // The path is appended by plain concatenation to the ComposeBaseUrl result.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/Standards";

            // The response is not checked here; callers decide how to handle a failed status.
            return await _restService.PostAsync<List<StandardResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<StandardGroupResponse>>> GetStandardGroupsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/StandardGroups";

            // Standard groups use the same flow, deserialized into StandardGroupResponse items.
            return await _restService.PostAsync<List<StandardGroupResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<SpecificationResponse>>> GetSpecificationsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/Specifications";

            return await _restService.PostAsync<List<SpecificationResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<SpecificationToleranceResponse>>> GetSpecificationToleranceAsync(SyncRequest body,
            string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // The endpoint path is plural and the result is a list of
            // SpecificationToleranceResponse.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/SpecificationTolerances";

            return await _restService.PostAsync<List<SpecificationToleranceResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<AssetStandardResponse>>> GetAssetStandardsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Asset standards use a response type from the asset models, but the same token, URL
            // and POST steps.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/AssetStandards";

            return await _restService.PostAsync<List<AssetStandardResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<ProductStandardResponse>>> GetProductStandardsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Product standards close the set, following the identical token-then-post sequence.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ProductStandards";

            return await _restService.PostAsync<List<ProductStandardResponse>>(url, body, "application/json", cancellationToken);
        }
    }
}
