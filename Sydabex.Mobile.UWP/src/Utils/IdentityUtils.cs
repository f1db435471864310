/*
 * Supplies the sign-in settings for the web authentication flow: the broker's callback URI for
 * this app, an authority URL built from the default host, the requested OpenID and API scopes, and
 * the client id.
 */
using System;
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Utils;
using Windows.Security.Authentication.Web;

namespace Sydabex.Mobile.UWP.Utils
{
    public class IdentityUtils : IIdentityUtils
    {
        public Uri RedirectUri => WebAuthenticationBroker.GetCurrentApplicationCallbackUri();

        public string AuthorityUrl
        {
            get
            {
                // The slash is appended to whatever base URL the host yields, so the authority
                // always ends in "/".
                return UrlUtils.ComposeBaseByDomainUrl(Settings.DefaultHost) + "/";
            }
        }
        public string Scopes => "app_domains openid profile email sync_api offline_access";
        public string ClientId
        {
            get
            {
                return "YOUR_CLIENT_ID";
            }
        }
    }
}
