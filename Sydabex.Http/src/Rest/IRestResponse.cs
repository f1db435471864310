/*
 * Status-level view of a response, which the retry policy inspects between attempts.
 */
using System.Net;

namespace Sydabex.Http.Rest
{
    public interface IRestResponse
    {
        HttpStatusCode StatusCode { get; }
        string ReasonPhrase { get; }
        bool IsSuccessStatusCode { get; }
        void CheckIsSuccessStatusCode();
    }
}
