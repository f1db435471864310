using System;
using System.Net;

namespace Sydabex.Core.Exceptions
{
    /// <summary>
    /// A server call failed. StatusCode is null when no HTTP status applies.
    /// </summary>
    public class SyncException : Exception
    {
        public SyncException(string message, HttpStatusCode? statusCode)
            : base(message)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode? StatusCode { get; }
    }
}
