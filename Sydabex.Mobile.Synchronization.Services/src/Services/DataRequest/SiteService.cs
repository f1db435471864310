/*
 * Retrieves site-related sync data, including sites, certifications, addresses, environments,
 * environment factors, stations and uncertainty data. Each method hands the caller's token to the
 * injected IRestService, builds the URL from the base composed for the domain plus a fixed
 * /api/sync path, and POSTs the SyncRequest body as application/json. Results come back as typed
 * RestResponse lists with no status check, so success handling belongs to the caller. The methods
 * share only the rest service instance, and each sets its own token just before posting, so they
 * can run in any order.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Companies;
using Sydabex.Sync.Models.Responses.Sites;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    internal sealed class SiteService : ISiteService
    {
        /// <summary>
        /// Shared by all methods; it carries the token from AddToken to the POST that follows.
        /// </summary>
        private readonly IRestService _restService;

        public SiteService(IRestService restService)
        {
            _restService = restService;
        }

        public async Task<RestResponse<List<SiteResponse>>> GetSitesAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            // Comes first so the POST is sent after this call's token has been handed over.
            _restService.AddToken(token);
            // This path is lowercase, unlike the PascalCase paths elsewhere, and is used exactly
            // as written.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/sites";

            // The cancellation token is forwarded, so callers can abort the request; the response
            // is returned without checking its status.
            return await _restService.PostAsync<List<SiteResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<SiteCertificationResponse>>> GetSiteCertificationsAsync(SyncRequest body,
            string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Certifications follow the same token, URL and POST order, with their own path and
            // element type.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/SiteCertifications";

            return await _restService.PostAsync<List<SiteCertificationResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<AddressResponse>>> GetSiteAddressesAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Site addresses are deserialized into AddressResponse, a type from the common
            // response models rather than the site ones.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/SiteAddresses";

            return await _restService.PostAsync<List<AddressResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<EnvironmentResponse>>> GetEnvironmentsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Environments use the same flow, and the result is returned unchecked.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/Environments";

            return await _restService.PostAsync<List<EnvironmentResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<EnvironmentFactorResponse>>> GetEnvironmentFactorsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Environment factors have their own path and element type; every other step matches
            // GetEnvironmentsAsync.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/EnvironmentFactors";

            return await _restService.PostAsync<List<EnvironmentFactorResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<StationResponse>>> GetStationsAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Stations are fetched the same way, with the cancellation token forwarded.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/Stations";

            return await _restService.PostAsync<List<StationResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<UncertaintyBudgetResponse>>> GetUncertaintyBudgetsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // The first of three uncertainty calls, each differing only in path and element type.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/UncertaintyBudgets";

            return await _restService.PostAsync<List<UncertaintyBudgetResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<UncertaintyComponentResponse>>> GetUncertaintyComponentsAsync(SyncRequest body,
            string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Uncertainty components go through the same token-then-post sequence.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/UncertaintyComponents";

            return await _restService.PostAsync<List<UncertaintyComponentResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<UncertaintyValueResponse>>> GetUncertaintyValuesAsync(SyncRequest body,
            string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Uncertainty values complete the uncertainty set, with the response returned as is.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/UncertaintyValues";

            return await _restService.PostAsync<List<UncertaintyValueResponse>>(url, body, "application/json", cancellationToken);
        }
    }
}
