/*
 * Fetches product-related sync data from the server. Each method hands the caller's token to the
 * injected IRestService, builds the URL from the base composed for the domain plus a fixed
 * /api/sync path, and POSTs the SyncRequest body as application/json. The typed RestResponse is
 * returned without any status check, so callers must inspect success and content themselves. The
 * only shared state is the rest service instance. Each method sets the token on it right before
 * its own POST, so the methods do not depend on one another and can be called in any order.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Products;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    internal sealed class ProductService : IProductService
    {
        /// <summary>
        /// Held for the life of the service and shared by every method, which carries the token
        /// from AddToken to PostAsync.
        /// </summary>
        private readonly IRestService _restService;

        public ProductService(IRestService restService)
        {
            _restService = restService;
        }

        public async Task<RestResponse<List<AttributeResponse>>> GetAttributesAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            // Comes first so the POST below is made only after this call's token has been handed
            // over. Moving it after PostAsync would send the request before the token is given.
            _restService.AddToken(token);
            // The path is concatenated directly onto the ComposeBaseUrl result, so a base ending
            // in a slash would give a double slash. Every other method here builds its URL the
            // same way.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/Attributes";

            // No status check happens here, and the cancellation token is forwarded so the caller
            // can abort the POST.
            return await _restService.PostAsync<List<AttributeResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<ProductAttributeResponse>>> GetProductAttributesAsync(SyncRequest body,
            string token, string domain,
            CancellationToken cancellationToken = default)
        {
            // Same token-then-post order as the attribute call, with a different path and a
            // ProductAttributeResponse element type.
            _restService.AddToken(token);
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ProductAttributes";

            return await _restService.PostAsync<List<ProductAttributeResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Grouped, Sydabex, client and standard variants all return the same product response
        /// shape and differ only in endpoint.
        /// </summary>
        public async Task<RestResponse<List<ProductResponse>>> GetGroupedProductsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Only this path segment distinguishes the request from the other grouped calls; the
            // body, token handling and result type are identical.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/GroupedProducts";

            return await _restService.PostAsync<List<ProductResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<ProductResponse>>> GetSydabexGroupedProductsAsync(SyncRequest body,
            string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Same flow as GetGroupedProductsAsync, posting to the Sydabex grouped path.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/SydabexGroupedProducts";

            return await _restService.PostAsync<List<ProductResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<ProductResponse>>> GetClientGroupedProductsAsync(SyncRequest body,
            string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Same flow again, with the client grouped path.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ClientGroupedProducts";

            return await _restService.PostAsync<List<ProductResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<ProductResponse>>> GetStandardGroupedProductsAsync(SyncRequest body,
            string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Standard grouped path, deserialized into the shared ProductResponse list.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/StandardGroupedProducts";

            return await _restService.PostAsync<List<ProductResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Calls the plain product endpoint; the Sydabex, standard and client variants below
        /// differ only in path.
        /// </summary>
        public async Task<RestResponse<List<ProductResponse>>> GetProductsAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/Products";

            // Deserializes into the same ProductResponse list type that the grouped calls use, so
            // callers can treat both kinds of result alike.
            return await _restService.PostAsync<List<ProductResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<ProductResponse>>> GetSydabexProductsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/SydabexProducts";

            return await _restService.PostAsync<List<ProductResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<ProductResponse>>> GetStandardProductsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Standard products share the plain product flow and result type.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/StandardProducts";

            return await _restService.PostAsync<List<ProductResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<ProductPartResponse>>> GetProductPartsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Unlike the calls around it, this one deserializes into ProductPartResponse rather
            // than ProductResponse, so its result cannot be merged with the product lists.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ProductParts";

            return await _restService.PostAsync<List<ProductPartResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<ProductResponse>>> GetClientProductsAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Client products follow the same token, URL and POST steps as the other product
            // calls.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ClientProducts";

            return await _restService.PostAsync<List<ProductResponse>>(url, body, "application/json", cancellationToken);
        }

        public async Task<RestResponse<List<ManufacturerResponse>>> GetManufacturersAsync(SyncRequest body, string token,
            string domain,
            CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            // Manufacturers come from the same sync API, using the same base URL and token
            // handling as the products.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/Manufacturers";

            return await _restService.PostAsync<List<ManufacturerResponse>>(url, body, "application/json", cancellationToken);
        }
    }
}
