/*
 * Wraps the user name, sent as Email, when asking for its authorization type.
 */
namespace Sydabex.Authorization.Models
{
    public sealed class LoginModel
    {
        #region -- Public properties --

        public string Email { get; set; }

        #endregion
    }
}
