using System;

namespace Sydabex.Core.Interfaces
{
    /// <summary>
    /// The platform's single sign-on client settings: identity provider, client id, scopes and the
    /// redirect URI registered for the app.
    /// </summary>
    public interface IIdentityUtils
    {
        Uri RedirectUri { get; }

        string AuthorityUrl { get; }

        string Scopes { get; }

        string ClientId { get; }
    }
}
