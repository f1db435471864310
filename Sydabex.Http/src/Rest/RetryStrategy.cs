/*
 * Wraps each REST request in a Polly wait-and-retry policy. It retries on HttpRequestException, on
 * cancellations whose token was not cancelled, on 408, 429, 500, 502, 503 and 504, and on reason
 * phrases containing the authorization-denied text. When all retries are used up, the last result
 * is returned or the last exception rethrown.
 */
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Sydabex.Http.Rest
{
    internal sealed class RetryStrategy : IRetryStrategy
    {
        private readonly List<System.Net.HttpStatusCode> _httpStatusCodesWorthRetrying;
        private readonly TimeSpan[] _timeSpans;

        /// <summary>
        /// Built once per instance; because the instance is scoped, one policy serves every request
        /// in a scope.
        /// </summary>
        private Polly.Retry.AsyncRetryPolicy<IRestResponse> _retryPolicy;

        public RetryStrategy()
        {
            _httpStatusCodesWorthRetrying = new List<System.Net.HttpStatusCode>
            {
                System.Net.HttpStatusCode.RequestTimeout, // 408
                System.Net.HttpStatusCode.InternalServerError, // 500
                System.Net.HttpStatusCode.BadGateway, // 502
                System.Net.HttpStatusCode.ServiceUnavailable, // 503
                System.Net.HttpStatusCode.GatewayTimeout // 504
            };

            // Eight waits allow at most nine attempts, and the waits add up to
            // 1+1.5+2+2.5+3+3.5+5+8 = 26.5 seconds, on top of each attempt's own client timeout.
            _timeSpans = new TimeSpan[] { 
                TimeSpan.FromSeconds(1), 
                TimeSpan.FromSeconds(1.5), 
                TimeSpan.FromSeconds(2), 
                TimeSpan.FromSeconds(2.5), 
                TimeSpan.FromSeconds(3), 
                TimeSpan.FromSeconds(3.5), 
                TimeSpan.FromSeconds(5), 
                TimeSpan.FromSeconds(8) };

            SetupRetryStrategy();
        }

        private void SetupRetryStrategy()
        {
            _retryPolicy = Policy
                .Handle<HttpRequestException>()
                .Or<System.Threading.Tasks.TaskCanceledException>(ex => !ex.CancellationToken.IsCancellationRequested)
                .Or<System.OperationCanceledException>(ex => !ex.CancellationToken.IsCancellationRequested)
                .OrResult<IRestResponse>(r => _httpStatusCodesWorthRetrying.Contains(r.StatusCode) || r.StatusCode == 
                                                                                                     (System.Net.HttpStatusCode)429 ||
                                              (!string.IsNullOrWhiteSpace(r.ReasonPhrase) && r.ReasonPhrase.Contains("Authorization has been denied for this request")))
                .WaitAndRetryAsync(_timeSpans);
        }

        /// <summary>
        /// The cast works when the delegate returns RestResponse&lt;TResult&gt;, as the RestService
        /// delegate does on every path; any other IRestResponse makes it throw.
        /// </summary>
        public async Task<RestResponse<TResult>> ExecuteRestRequestAsync<TResult>(Func<Task<IRestResponse>> request) => (RestResponse<TResult>)await _retryPolicy.ExecuteAsync(request);

    }
}
