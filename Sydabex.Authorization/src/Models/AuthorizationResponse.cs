/*
 * Holds the GUID token read from the login endpoint's response.
 */
using System;

namespace Sydabex.Authorization.Models
{
    public sealed class AuthorizationResponse
    {
        #region -- Public properties --

        public Guid Token { get; set; }

        #endregion
    }
}
