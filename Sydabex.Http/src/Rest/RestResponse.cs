using Sydabex.Core.Exceptions;
using Sydabex.Localization.Properties;
using System.Net;

namespace Sydabex.Http.Rest
{
    /// <summary>
    /// A RestResponse with data of <typeparamref name="TResult"/>
    /// </summary>
    public class RestResponse<TResult> : IRestResponse
    {
        /// <summary>
        /// Create an instance of failed invocation
        /// </summary>
        public static RestResponse<TResult> CreateInvalidResponse(HttpStatusCode statusCode, string reasonPhrase)
            => new RestResponse<TResult>(statusCode, reasonPhrase);

        /// <summary>
        /// Create an instance of successful invocation
        /// </summary>
        public static RestResponse<TResult> CreateSuccessedResponse(HttpStatusCode statusCode, string reasonPhrase, TResult data)
            => new RestResponse<TResult>(statusCode, reasonPhrase, data);

        private readonly TResult _data;

        protected RestResponse(HttpStatusCode statusCode, string reasonPhrase)
        {
            StatusCode = statusCode;
            ReasonPhrase = reasonPhrase;
            _data = default(TResult);
            IsSuccessStatusCode = false;
        }
        protected RestResponse(HttpStatusCode statusCode, string reasonPhrase, TResult data)
        {
            StatusCode = statusCode;
            ReasonPhrase = reasonPhrase;
            _data = data;
            IsSuccessStatusCode = true;
        }

        /// <summary>
        /// A boolean to indicte if we have a successed http status 
        /// </summary>
        public bool IsSuccessStatusCode { get; }

        /// <summary>
        /// the data to deserialize
        /// </summary>
        public TResult Data { get => _data; }

        /// <summary>
        /// The reason phrase
        /// </summary>
        public string ReasonPhrase { get; }
        /// <summary>
        /// The status code
        /// </summary>
        public HttpStatusCode StatusCode { get; }

        /// <summary>
        /// A 500 always yields the busy message, even when the server sent a reason.
        /// </summary>
        public string GetResponseMessage()
        {
            if (StatusCode == HttpStatusCode.InternalServerError)
                return Resources.Synchronization_ServerIsBusy;

            if (!string.IsNullOrWhiteSpace(ReasonPhrase))
                return ReasonPhrase;

            return Resources.Synchronization_ServerIsBusy;        
        }

        /// <summary>
        /// Checks if request was successful, otherwise throws a SyncException
        /// </summary>
        public void CheckIsSuccessStatusCode()
        {
            // The reason phrase may be a raw response body or a parsed JSON message.
            if (!IsSuccessStatusCode)
                throw new SyncException(this.ReasonPhrase, StatusCode);
        }
    }
}
