/*
 * Declares the sign-in contract: an OpenID Connect login and a token refresh, both asynchronous.
 */
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Core.Services.Authentication
{
    public interface IAuthenticateService
    {
        Task<LoginResult> Login();
        Task<RefreshTokenResult> RefreshToken(string value);
    }
}
