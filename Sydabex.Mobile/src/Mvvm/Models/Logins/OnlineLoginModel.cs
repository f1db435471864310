/*
 * Runs the online login flow by resolving the authorization or single sign-on service on each call
 * and turning its responses into UI models. Password login and domain lookups use the
 * authorization service, while SSO login and logout use the single sign-on service. A failed HTTP
 * response sets IsError and an error string, and a success with no data returns a default model.
 * The class keeps no state between calls, but the SSO domain lookup reads the stored access token
 * from Settings.
 */
using IdentityModel.OidcClient;

using Sydabex.Authorization.Interfaces;
using Sydabex.Authorization.Models;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Mobile.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Models.Logins
{
    public class OnlineLoginModel : ILoginModel
    {
        public async Task<DomainListModel> GetDomainsAsync(string username, string password)
        {
            var authService = DependencyResolver.Resolve<IAuthorizationService>();
            var domainResponse = await authService.GetDomainsAsync(username, password);
            return ParseDomainsResponse(domainResponse);
        }
        public async Task<DomainListModel> GetSingleSignOnDomainsAsync(string username)
        {
            var authService = DependencyResolver.Resolve<IAuthorizationService>();
            // An access token must already be stored in Settings before this lookup runs.
            var domainResponse = await authService.GetSingleSignOnDomainsAsync(
                Settings.AccessToken, username);

            return ParseDomainsResponse(domainResponse);
        }

        public async Task<AuthorizationTypeModel> GetAuthTypeAsync(string username)
        {
            AuthorizationTypeModel authTypeModel = new AuthorizationTypeModel();

            var authService = DependencyResolver.Resolve<IAuthorizationService>();
            var res = await authService.GetAuthTypeAsync(username);
            if (!res.IsSuccessStatusCode)
            {
                authTypeModel.IsError = true;
                // When ReasonPhrase is null, the status code's text is used instead, so
                // ErrorString always gets a value.
                authTypeModel.ErrorString = res.ReasonPhrase ?? res.StatusCode.ToString();
                return authTypeModel;
            }

            // A success with no body returns a model with IsError false and a default
            // AuthorizationType.
            if (res.Data == null)
            {
                return authTypeModel;
            }
            
            authTypeModel.AuthorizationType = res.Data.AuthorizationType;
            return authTypeModel;
        }

        public async Task<AuthorizeModel> AuthorizeAsync(string username, string password, string domain = null)
        {
            var authService = DependencyResolver.Resolve<IAuthorizationService>();
            // The service takes the domain first, which is the reverse of this method's parameter
            // order.
            var res = await authService.AuthorizeAsync(domain, username, password);

            // Only the REST token is set here; the three SSO token slots are null.
            return AuthorizeModel.CreateAuthorizeModel(res.IsSuccessStatusCode,
                res.ReasonPhrase, res.StatusCode, res.Data?.Token, null, null, null);
        }

        public async Task<AuthorizeModel> SingleSignOnAsync(string username)
        {
            var ssoService = DependencyResolver.Resolve<ISingleSignOnService>();
            var res = await ssoService.LoginAsync(username);

            // A successful login is rejected unless the user's email claim equals the requested
            // username. A missing claim compares as null, so it is rejected too. For example, a
            // request for "a@x" that signs in as "b@x" returns failure with the localized message,
            // Guid.Empty and empty tokens.
            if (!res.IsError && res.User.Claims.FirstOrDefault(c => c.Type == "email")?.Value != username)
            {
                return AuthorizeModel.CreateAuthorizeModel(false,
                                                           Localization.Properties.Resources.Login_AnotherUserAuthorized, null,
                                                           Guid.Empty, string.Empty, string.Empty, null);
            }

            return AuthorizeModel.CreateAuthorizeModel(!res.IsError,
                res.Error, null, null, res.AccessToken,
                res.RefreshToken, res.IdentityToken);
        }

        private DomainListModel ParseDomainsResponse(Sydabex.Http.Rest.RestResponse<List<Authorization.Views.CompanyDomainView>> domainResponse)
        {
            DomainListModel domainListModel = new DomainListModel();
            if (!domainResponse.IsSuccessStatusCode)
            {
                domainListModel.IsError = true;
                domainListModel.ErrorString = domainResponse.ReasonPhrase;
                return domainListModel;
            }

            if (domainResponse.Data == null)
            {
                return domainListModel;
            }

            // DistinctBy keeps the first mapped entry for each Domain, so if companies 5 and 2
            // share a domain, whichever came first in the response survives. Sorting by CompanyId
            // happens only after this.
            domainListModel.DomainModels = domainResponse.Data
                .Select(SydabexMapper.Map<CompanyDomainModel>)
                .DistinctBy(item => item.Domain)
                .OrderBy(item => item.CompanyId)
                .ToObservableCollection();

            return domainListModel;
        }

        public async Task<LogoutResult> LogoutAsync()
        {
            var ssoService = DependencyResolver.Resolve<ISingleSignOnService>();
            return await ssoService.LogoutAsync();
        }
    }
}
