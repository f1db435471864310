/*
 * Implements the authorization REST calls on top of the injected rest service. Each method builds
 * a request body, composes a base URL with UrlUtils and appends a fixed API path, then posts or
 * gets through the rest service. Login and the server clock use the host passed in; the
 * authorization type and single sign-on domain lookups use Settings.SyncApiHost, and the password
 * domain lookup uses Settings.DefaultHost. Every response except the server time is returned as it
 * came back, so callers must check its status themselves.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Authorization.Interfaces;
using Sydabex.Authorization.Models;
using Sydabex.Authorization.Views;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Helpers;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;

namespace Sydabex.Authorization.Services
{
    internal sealed class AuthorizationService : IAuthorizationService
    {
        private readonly IRestService _restService;

        public AuthorizationService(IRestService restService)
        {
            _restService = restService;
        }

        public async Task<RestResponse<AuthorizationResponse>> AuthorizeAsync(string host, string login,
            string password, CancellationToken cancellationToken = default)
        {
            var requestModel = new AuthorizationRequest {Username = login, Password = password};
            var siteApiBaseUrl = UrlUtils.ComposeBaseUrl(host);
            var authorizationUrlBase = siteApiBaseUrl + "/api/login";

            var response = await _restService.PostAsync<AuthorizationResponse>(authorizationUrlBase, requestModel,
                "application/json", cancellationToken);

            return response;
        }

        public async Task<RestResponse<AuthorizationTypeModel>> GetAuthTypeAsync(string username,
            CancellationToken cancellationToken = default)
        {
            var requestModel = new LoginModel {Email = username};
            var siteApiBaseUrl = UrlUtils.ComposeBaseUrl(Settings.SyncApiHost);
            var url = siteApiBaseUrl + "/api/user/authorizationtype";

            var response = await _restService.PostAsync<AuthorizationTypeModel>(url, requestModel, "application/json",
                cancellationToken);

            return response;
        }

        public async Task<RestResponse<List<CompanyDomainView>>> GetDomainsAsync(string login, string password,
            CancellationToken cancellationToken = default)
        {
            var requestModel = new AuthorizationRequest() {Username = login, Password = password};
            var syncApiUrl = UrlUtils.ComposeBaseUrl(Settings.DefaultHost);
            var authorizationDomainsUrl = syncApiUrl + "/api/user/companies";
            var response = await _restService.PostAsync<List<CompanyDomainView>>(authorizationDomainsUrl, requestModel,
                "application/json", cancellationToken);

            return response;
        }

        public async Task<DateTime> GetServerUtcNowAsync(string host, CancellationToken cancellationToken = default)
        {
            var commonApiUrl = UrlUtils.ComposeBaseUrl(host) + "/api/common/utcnow";

            var response = await _restService.GetAsync<DateTime>(commonApiUrl, cancellationToken);
            // The status is checked before Data is read; the Kind check below then rejects a value
            // that deserialized as Local or Unspecified, so callers only get a time marked Utc,
            // and a rejected value raises SyncException carrying the response status code.
            response.CheckIsSuccessStatusCode();

            if (response.Data.Kind != DateTimeKind.Utc)
            {
                throw new SyncException(
                    "Server UTC Date is incorrect. Either server returns incorrect Date or deserialization doesn't work properly",
                    response.StatusCode);
            }

            return response.Data;
        }

        public async Task<RestResponse<List<CompanyDomainView>>> GetSingleSignOnDomainsAsync(string token, string login,
            CancellationToken cancellationToken = default)
        {
            // An anonymous body with a lowercase username field, unlike the Username property of
            // AuthorizationRequest used by the other calls.
            var requestModel = new {username = login};
            var syncApiUrl = UrlUtils.ComposeBaseUrl(Settings.SyncApiHost);
            var authorizationDomainsUrl = syncApiUrl + "/api/user/domains";
            // The token is given to the rest service before the post, which has to come first for
            // the domains request to go out with it.
            _restService.AddToken(token);

            var response = await _restService.PostAsync<List<CompanyDomainView>>(authorizationDomainsUrl, requestModel,
                "application/json", cancellationToken);

            return response;
        }
    }
}
