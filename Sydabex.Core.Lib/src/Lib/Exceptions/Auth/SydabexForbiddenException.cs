using System;

namespace Sydabex.Core.Lib.Exceptions.Auth
{
    /// <summary>
    /// The current user may not perform the requested action; the message is shown to the user.
    /// </summary>
    public class SydabexForbiddenException : Exception
    {
        public SydabexForbiddenException(string message)
            : base(message)
        {
        }
    }
}
