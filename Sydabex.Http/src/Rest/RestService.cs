/*
 * Sends HTTP requests. Every public verb method funnels into SendAsync, which serializes the
 * content to JSON once and hands the retry strategy a delegate that builds a fresh HttpClient,
 * request and body for each attempt. A success status yields typed data, and any other status
 * yields an invalid RestResponse whose reason phrase is read from the response body. The token
 * saved by AddToken is shared state that AddHeaders reads whenever a client is created, so
 * AddToken must come before calls that need authorization. A cancellation while connected is
 * rethrown; other exceptions raised before a success status, and cancellation while offline,
 * become ServiceUnavailable responses.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using Sydabex.Core.Helpers;
using Sydabex.Core.Logging;
using Sydabex.Localization.Properties;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Http.Rest
{
    internal sealed class RestService : IRestService
    {
        private readonly IRetryStrategy _retryStrategy;
        private readonly ILoggingUtils _loggingUtils;
        /// <summary>
        /// Null until AddToken runs; while it is null, only the versioncode header is sent.
        /// </summary>
        private string _token;

        public RestService(IRetryStrategy retryStrategy, ILoggingUtils loggingUtils)
        {
            _retryStrategy = retryStrategy;
            _loggingUtils = loggingUtils;
        }

        /// <summary>
        /// When single sign-on is available the passed token is replaced by Settings.AccessToken as
        /// read at this moment, so a later change to that setting is only picked up by calling
        /// AddToken again.
        /// </summary>
        public void AddToken(string token)
        {
            _token = token;
            if (Settings.IsSingleSignOnAvailable)
            {
                _token = Settings.AccessToken;
            }            
        }

        /// <summary>
        /// Removing first leaves exactly one value for the header, and adding without validation
        /// stores the value as given, including the custom Api-Token scheme.
        /// </summary>
        private static void AddAuthorizationHeader(HttpClient httpClient, string header, string value)
        {
            httpClient.DefaultRequestHeaders.Remove(header);
            httpClient.DefaultRequestHeaders.TryAddWithoutValidation(header, value);
        }

        private void AddHeaders(HttpClient httpClient)
        {
            AddAuthorizationHeader(httpClient, "versioncode", Settings.SydabexApiVersion);
            if (_token == null)
                return;

            // The scheme is chosen when each client is built, from the current single sign-on
            // setting, not from the setting at the time the token was stored.
            if (Settings.IsSingleSignOnAvailable)
            {
                AddAuthorizationHeader(httpClient, "Authorization", new AuthenticationHeaderValue("Bearer", _token).ToString());
                // Add is used here rather than replace, which is fine because every attempt builds
                // a new client, so Domain appears once per request.
                httpClient.DefaultRequestHeaders.Add("Domain", Settings.SelectedDomain);
            }
            else
            {
                AddAuthorizationHeader(httpClient, "Authorization", new AuthenticationHeaderValue("Api-Token", _token).ToString());
            }
        }

        private HttpClient CreateHttpClient()
        {
            // A larger response than the buffer cap (1024 * 1024 * 100 = 104,857,600 bytes) makes
            // the send throw, and a timeout surfaces as a cancellation exception; both are handled
            // by the catch blocks in SendAsync.
            var timeOut = TimeSpan.FromMinutes(3);
            var httpClient = new HttpClient()
            {
                MaxResponseContentBufferSize = 1024 * 1024 * 100,
                Timeout = timeOut
            };

            AddHeaders(httpClient);
            return httpClient;
        }

        #region Rest Service Contract Implementations
        public async Task<RestResponse<TResult>> GetAsync<TResult>(string url, object data, CancellationToken cancellationToken = default)
        {
            return await SendAsync<TResult>(url, data, HttpMethod.Get, "application/json", cancellationToken);
        }

        public async Task<RestResponse<TResult>> GetAsync<TResult>(string url, CancellationToken cancellationToken = default)
        {
            return await SendAsync<TResult>(url, null, HttpMethod.Get, "application/json", cancellationToken);
        }

        /// <summary>
        /// Sends the same JSON GET as GetAsync; how the body becomes TResult is decided in
        /// GetSuccessResponseAsync by the response content type.
        /// </summary>
        public async Task<RestResponse<TResult>> GetFileContentAsync<TResult>(string url, CancellationToken cancellationToken = default)
        {
            return await SendAsync<TResult>(url, null, HttpMethod.Get, "application/json", cancellationToken);
        }

        /// <summary>
        /// Non-generic delete, which reads a success body as a string.
        /// </summary>
        public async Task<RestResponse<string>> DeleteAsync(string url, object content, string contentType = "application/json", CancellationToken cancellationToken = default)
        {
            return await DeleteAsync<string>(url, content, contentType, cancellationToken);
        }

        public async Task<RestResponse<TResult>> DeleteAsync<TResult>(string url, object content, string contentType = "application/json", CancellationToken cancellationToken = default)
        {
            return await SendAsync<TResult>(url, content, HttpMethod.Delete, contentType, cancellationToken);
        }

        public async Task<RestResponse<TResult>> PutAsync<TResult>(string url, object content, string contentType = "application/json", CancellationToken cancellationToken = default)
        {
            return await SendAsync<TResult>(url, content, HttpMethod.Put, contentType, cancellationToken);
        }

        public async Task<RestResponse<TResult>> PostAsync<TResult>(string url, object content, string contentType = "application/json", CancellationToken cancellationToken = default)
        {
            return await SendAsync<TResult>(url, content, HttpMethod.Post, contentType, cancellationToken);
        }

        #endregion

        #region PRIVATE
        private async Task<RestResponse<TResult>> SendAsync<TResult>(string url, object content, HttpMethod method, string contentType = "application/json", CancellationToken cancellationToken = default)
        {
            // Serialized once and reused by every attempt; a null content value serializes to the
            // JSON text null.
            var serializedDataContent = JsonConvert.SerializeObject(content);
            var body = new StringContent(serializedDataContent);

            try
            {
                // The lambda runs once per attempt, so the message, client and body are rebuilt
                // each time.
                return await _retryStrategy.ExecuteRestRequestAsync<TResult>(async () =>
                {
                    // Each attempt disposes the previous attempt's body and builds a new one from
                    // the cached JSON, so the finally block only has the last body left to
                    // dispose.
                    body?.Dispose();
                    body = new StringContent(serializedDataContent);
                    // Limits the generic catch to failures before a success status, so exceptions
                    // from reading or deserializing a 2xx body reach the caller instead of
                    // becoming a 503.
                    var successReceived = false;
                    // An invalid or relative URL throws here, outside the inner try, so the
                    // exception passes through the retry policy to the caller.
                    var uri = new Uri(url);
                    body.Headers.ContentType = new MediaTypeHeaderValue(contentType);
                    var request = new HttpRequestMessage()
                    {
                        Version = new Version(1, 1),
                        Method = method,
                        RequestUri = uri,
                    };

                    // Only non-GET requests carry the body and its content type.
                    if (method != HttpMethod.Get)
                        request.Content = body;

                    try
                    {
                        using (var client = CreateHttpClient())
                        {
                            using (var response = await client.SendAsync(request, cancellationToken))
                            {
                                if (response.IsSuccessStatusCode)
                                {
                                    successReceived = true;
                                    return await GetSuccessResponseAsync<TResult>(response);
                                }

                                // For example a 404 returns at once as an invalid response, while
                                // a 500 or 503 is returned to the policy and retried after the
                                // next wait.
                                var reasonPhrase = await GetErrorReasonPhraseAsync(response);

                                return RestResponse<TResult>.CreateInvalidResponse(response.StatusCode, reasonPhrase);
                            }
                        }
                    }
                    catch (OperationCanceledException oex)
                    {
                        // While connected, the cancellation exception goes back to the retry
                        // policy, which decides from its token whether to retry. While offline it
                        // becomes a 503, which the policy retries.
                        if (CrossConnectivity.Current.IsConnected)
                            throw oex;

                        return RestResponse<TResult>.CreateInvalidResponse(HttpStatusCode.ServiceUnavailable, Resources.Common_InternetConnectionLost);
                    }
                    catch (Exception) when (!successReceived)
                    {
                        // Any other failure before a success status becomes a 503 with a busy or
                        // connection-lost message, which the policy retries.
                        var message = CrossConnectivity.Current.IsConnected ? Resources.Synchronization_ServerIsBusy : Resources.Common_InternetConnectionLost;
                        return RestResponse<TResult>.CreateInvalidResponse(HttpStatusCode.ServiceUnavailable, message);
                    }
                });
            }
            finally
            {
                // The last body is disposed after all attempts have finished.
                body?.Dispose();
            }
        }

        /// <summary>
        /// Uses the raw body as the reason phrase; for JSON it takes the Message property
        /// case-insensitively. Example: {"message":"Not found"} gives Not found, a JSON object
        /// without Message gives null, and an HTML page is returned whole.
        /// </summary>
        private async Task<string> GetErrorReasonPhraseAsync(HttpResponseMessage response)
        {
            var reasonPhrase = await response.Content.ReadAsStringAsync();

            // The media type must match exactly, so a body labelled application/problem+json is
            // kept as raw text.
            if (response.Content.Headers?.ContentType?.MediaType == "application/json")
            {
                // Returns an empty or whitespace JSON body as is, since parsing it would throw.
                if (string.IsNullOrWhiteSpace(reasonPhrase))
                    return reasonPhrase;

                try
                {
                    reasonPhrase = (string)JObject.Parse(reasonPhrase).GetValue("Message", StringComparison.OrdinalIgnoreCase);
                    _loggingUtils.LogError(nameof(RestService) + "." + nameof(GetErrorReasonPhraseAsync), $"{response.RequestMessage.RequestUri}{Environment.NewLine}{reasonPhrase}");
                }
                catch (Exception ex)
                {
                    // Unparsable content, such as a JSON array, malformed text, or a Message that
                    // is not a string, is logged and the raw body is kept.
                    _loggingUtils.LogError(ex, reasonPhrase + Environment.NewLine + ex.Message);
                }
            }

            return reasonPhrase;
        }

        private async static Task<RestResponse<TResult>> GetSuccessResponseAsync<TResult>(HttpResponseMessage response)
        {
            var content = await response.Content.ReadAsStringAsync();

            // An empty body, such as from a 204, gives default(TResult): null for reference types,
            // 0 for numbers.
            if (string.IsNullOrWhiteSpace(content))
                return RestResponse<TResult>.CreateSuccessedResponse(response.StatusCode, response.ReasonPhrase, default(TResult));

            // A missing or non-JSON content type goes through Convert.ChangeType, so "42" as
            // text/plain becomes 42 for int, while a complex TResult throws and the exception
            // reaches the caller.
            if (response.Content.Headers.ContentType?.MediaType != "application/json")
            {
                var retVal = (TResult)Convert.ChangeType(content, typeof(TResult));
                return RestResponse<TResult>.CreateSuccessedResponse(response.StatusCode, response.ReasonPhrase, retVal);
            }

            var data = JsonConvert.DeserializeObject<TResult>(content);
            return RestResponse<TResult>.CreateSuccessedResponse(response.StatusCode, response.ReasonPhrase, data);
        }
        #endregion
    }
}
