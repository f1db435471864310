/*
 * Contract for sending requests with JSON-serialized content and getting back a RestResponse whose
 * Data is typed as TResult. AddToken sets the credential that later calls send. Each verb method
 * takes a URL, optional content and a content type, and the caller reads success, status and
 * reason phrase from the result.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Http.Rest
{
    public interface IRestService
    {
        /// <summary>
        /// In RestService the token is stored on the instance, so it applies to every later request
        /// through that same scoped service.
        /// </summary>
        void AddToken(string token);

        Task<RestResponse<TResult>> GetAsync<TResult>(string url, CancellationToken cancellationToken = default);

        Task<RestResponse<TResult>> GetFileContentAsync<TResult>(string url, CancellationToken cancellationToken = default);

        Task<RestResponse<TResult>> PutAsync<TResult>(string url, object content, string contentType = "application/json", CancellationToken cancellationToken = default);

        Task<RestResponse<TResult>> PostAsync<TResult>(string url, object content, string contentType = "application/json", CancellationToken cancellationToken = default);

        Task<RestResponse<string>> DeleteAsync(string url, object content, string contentType = "application/json", CancellationToken cancellationToken = default);

        Task<RestResponse<TResult>> DeleteAsync<TResult>(string url, object content, string contentType = "application/json", CancellationToken cancellationToken = default);

        Task<RestResponse<TResult>> GetAsync<TResult>(string url, object data, CancellationToken cancellationToken = default);
    }
}
