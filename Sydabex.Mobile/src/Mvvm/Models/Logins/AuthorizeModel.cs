/*
 * Carries the outcome of one login attempt: an error flag, a message and whatever tokens the login
 * returned. The static factory sets IsError to the inverse of the success flag and chooses the
 * message from the status code. ErrorString is filled on success as well as on failure, so callers
 * should read it only when IsError is true.
 */
using Sydabex.Localization.Properties;
using System;
using System.Net;

namespace Sydabex.Mobile.Mvvm.Models.Logins
{
    public class AuthorizeModel
    {
        public bool IsError { get; set; }
        public string ErrorString { get; set; }
        public Guid? AuthToken { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string IdentityToken { get; set; }

        public static AuthorizeModel CreateAuthorizeModel(
            bool isSuccessStatusCode,
            string reasonPhrase,
            HttpStatusCode? authResponseStatusCode = null,
            Guid? token = null,
            string accessToken = null,
            string refreshToken = null,
            string identityToken = null)
        {
            var model = new AuthorizeModel
            {
                AuthToken = token,
                AccessToken = accessToken,
                RefreshToken = refreshToken,
                IsError = !isSuccessStatusCode,
                IdentityToken = identityToken
            };

            // A 500 response swaps the reason phrase for the localized server-busy text.
            // Unauthorized, every other code and a null code all keep the reason phrase as given,
            // e.g. a 401 with "Invalid credentials" yields exactly that string.
            if (authResponseStatusCode != null)
            {
                switch (authResponseStatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        model.ErrorString = reasonPhrase;
                        break;
                    case HttpStatusCode.InternalServerError:
                        model.ErrorString = Resources.Synchronization_ServerIsBusy;
                        break;
                    default:
                        model.ErrorString = reasonPhrase;
                        break;
                }
            }
            else
            {
                model.ErrorString = reasonPhrase;
            }

            return model;
        }
    }
}
