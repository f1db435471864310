/*
 * Declares the OpenID Connect steps of single sign-on: interactive login, token refresh and
 * logout, each returning the OidcClient result type.
 */
using System.Threading.Tasks;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;

namespace Sydabex.Authorization.Interfaces
{
    public interface ISingleSignOnService
    {
        Task<LoginResult> LoginAsync(string username);
        Task<RefreshTokenResult> RefreshTokenAsync(string refreshToken);
        Task<LogoutResult> LogoutAsync();
    }
}
