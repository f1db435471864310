/*
 * Sends synchronization requests for shared reference data (countries, states, tool types,
 * parameters, currencies, categories and category aliases), plus deleted-item queries and deletes,
 * to a server chosen by domain. Every method sets the caller's token on the injected rest service,
 * builds the URL from UrlUtils.ComposeBaseUrl(domain) plus a route, and sends the request. The
 * lookup methods POST the caller's SyncRequest unchanged and return the RestResponse unchecked.
 * GetDeletedItemsAsync builds its own body, checks the status and returns only the data.
 */
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Commons;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    internal sealed class CommonService : ICommonService
    {
        /// <summary>
        /// Every method shares this instance, and the token is set on it rather than passed with
        /// each request, so each method sets the token again before sending.
        /// </summary>
        private readonly IRestService _restService;
        public CommonService(IRestService restService)
        {
            _restService = restService;
        }
        /// <summary>
        /// Sends a DELETE with the DeleteRequest as body to a route the caller supplies, and
        /// returns the response unchecked, so status handling is left to the caller.
        /// </summary>
        public async Task<RestResponse<string>> DeleteAsync(DeleteRequest body, string token, string domain, string path,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // The path is appended after a literal slash, so a path such as "api/sync/items" gives
            // "{base}/api/sync/items", while a path that starts with "/" would give a double
            // slash.
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/{path}";
            return await _restService.DeleteAsync<string>(url, body, cancellationToken: cancellationToken);

        }

        /// <summary>
        /// Posts lastSyncOnUtc, lastDeletedItemId and the client company ids to the deleted-items
        /// route. It returns the response data rather than the response itself, after its status
        /// check.
        /// </summary>
        public async Task<List<DeletedItemResponse>> GetDeletedItemsAsync(DateTime lastSyncOnUtc, string token, string domain,
            int lastDeletedItemId, int[] clientCompanyIds, CancellationToken cancellationToken = default)
        {
            // Rejects Local and Unspecified values before any request is made: a value from
            // DateTime.Now (Kind Local) throws ArgumentException, while DateTime.UtcNow or a value
            // converted with ToUniversalTime passes.
            if (lastSyncOnUtc.Kind != DateTimeKind.Utc) throw new ArgumentException("Invalid Kind format. It should be UTC", nameof(lastSyncOnUtc));
            _restService.AddToken(token);
            // Fixed at 500 and not exposed to callers; it is sent in the body alongside
            // lastDeletedItemId.
            var pageSize = 500;
            // This is an anonymous object, so the serialized property names follow these member
            // names, and renaming one changes what the server receives.
            var body = new
            {
                lastSyncOnUtc = lastSyncOnUtc,
                pageSize = pageSize,
                lastDeletedItemId = lastDeletedItemId,
                clientCompanyIds = clientCompanyIds
            };

            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/deleteditems";
            var response = await _restService.PostAsync<List<DeletedItemResponse>>(url, body, cancellationToken: cancellationToken);
            response.CheckIsSuccessStatusCode();
            return response.Data;
        }


        public async Task<RestResponse<List<CountryResponse>>> GetCountriesAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/Countries";
            return await _restService.PostAsync<List<CountryResponse>>(url, body, cancellationToken: cancellationToken);
        }
        public async Task<RestResponse<List<StateResponse>>> GetStatesAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/States";
            return await _restService.PostAsync<List<StateResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ToolTypeResponse>>> GetToolTypesAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ToolTypes";
            return await _restService.PostAsync<List<ToolTypeResponse>>(url, body, cancellationToken: cancellationToken);
        }
        public async Task<RestResponse<List<ParameterResponse>>> GetParametersAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/Parameters";
            return await _restService.PostAsync<List<ParameterResponse>>(url, body, cancellationToken: cancellationToken);
        }
        /// <summary>
        /// The response type is written out with its Levels namespace in full, since that namespace
        /// is not among this file's usings.
        /// </summary>
        public async Task<RestResponse<List<Sydabex.Sync.Models.Responses.Levels.CurrencyResponse>>> GetCurrenciesAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/Currencies";
            return await _restService.PostAsync<List<Sydabex.Sync.Models.Responses.Levels.CurrencyResponse>>(url, body, cancellationToken: cancellationToken);
        }
        public async Task<RestResponse<List<CategoryResponse>>> GetCategoriesAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/categories";
            return await _restService.PostAsync<List<CategoryResponse>>(url, body, cancellationToken: cancellationToken);
        }
        public async Task<RestResponse<List<CategoryAliasResponse>>> GetCategoryAliasesAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/CategoryAliases";
            return await _restService.PostAsync<List<CategoryAliasResponse>>(url, body, cancellationToken: cancellationToken);
        }

    }
}
