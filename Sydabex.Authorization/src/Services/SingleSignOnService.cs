/*
 * Runs the OpenID Connect sign-in, refresh and sign-out through IdentityModel's OidcClient. Each
 * method resolves IIdentityUtils, plus IBrowser where a user-facing step is needed, from
 * DependencyResolver, builds a fresh OidcClient from the authority, client id and scopes, and
 * returns the library's task without awaiting it. No client secret is set, so the client acts as a
 * public client. The refresh and logout read their tokens from Settings.
 */
using System.Threading.Tasks;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using IdentityModel.OidcClient.Results;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;

namespace Sydabex.Authorization.Services
{
    public class SingleSignOnService : Interfaces.ISingleSignOnService
    {
        public Task<LoginResult> LoginAsync(string username)
        {
            var browser = DependencyResolver.Resolve<IBrowser>();
            var utils = DependencyResolver.Resolve<IIdentityUtils>();
            var authority = utils.AuthorityUrl;

            var options = new OidcClientOptions
            {
                Authority = authority,
                ClientId = utils.ClientId,
                Scope = utils.Scopes,
                RedirectUri = utils.RedirectUri.AbsoluteUri,
                ClientSecret = null,
                Browser = browser,
            };

            // A default LoginRequest; the browser set in the options runs the interactive flow and
            // returns to RedirectUri.
            var loginRequest = new LoginRequest();
            var client = new OidcClient(options);
            return client.LoginAsync(loginRequest);
        }

        public Task<RefreshTokenResult> RefreshTokenAsync(string refreshToken)
        {
            var utils = DependencyResolver.Resolve<IIdentityUtils>();

            var client = new OidcClient(new OidcClientOptions
            {
                ClientId = utils.ClientId,
                ClientSecret = null, // Not required for Hybrid/Implicit
                Authority = utils.AuthorityUrl,
                Scope = utils.Scopes,
            });

            return client.RefreshTokenAsync(Settings.RefreshToken);
        }

        public Task<LogoutResult> LogoutAsync()
        {
            var utils = DependencyResolver.Resolve<IIdentityUtils>();
            var browser = DependencyResolver.Resolve<IBrowser>();
            var client = new OidcClient(new OidcClientOptions
            {
                Authority = utils.AuthorityUrl,
                ClientId = utils.ClientId,
                Scope = utils.Scopes,
                ClientSecret = null, // Not required for Hybrid/Implicit
                Browser = browser,
                PostLogoutRedirectUri = utils.RedirectUri.AbsoluteUri,
                RedirectUri = utils.RedirectUri.AbsoluteUri
            });
            // IdTokenHint tells the identity provider which session to end, and
            // PostLogoutRedirectUri is where the browser comes back after logout.
            LogoutRequest logoutRequest = new LogoutRequest
            {
                IdTokenHint = Settings.IdentityToken,
            };

            return client.LogoutAsync(logoutRequest);
        }
    }
}
