/*
 * Holds the server's answer about a user's authorization type, with an error flag and message.
 */
using Sydabex.Authorization.Enums;

namespace Sydabex.Authorization.Models
{
    public class AuthorizationTypeModel
    {
        public AuthorizationType AuthorizationType { get; set; }
        public bool IsError { get; set; }
        public string ErrorString { get; set; }
    }
}
