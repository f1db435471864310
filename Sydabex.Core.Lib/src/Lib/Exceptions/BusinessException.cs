using System;

namespace Sydabex.Core.Lib.Exceptions
{
    /// <summary>
    /// A rule of the business was broken; the message is shown to the user.
    /// </summary>
    public class BusinessException : Exception
    {
        public BusinessException(string message)
            : base(message)
        {
        }
    }
}
