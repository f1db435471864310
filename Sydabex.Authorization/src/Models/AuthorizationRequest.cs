/*
 * Carries the user name and password posted as the login body.
 */
namespace Sydabex.Authorization.Models
{
    internal sealed class AuthorizationRequest
    {
        #region -- Public properties --

        public string Username { get; set; }

        public string Password { get; set; }

        #endregion
    }
}
