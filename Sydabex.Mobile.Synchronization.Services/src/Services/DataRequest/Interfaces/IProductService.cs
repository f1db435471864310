/*
 * Declares product-related Get calls. Each takes a SyncRequest body, token, domain and an optional
 * CancellationToken, and returns a RestResponse around a list. Eight of the twelve methods return
 * lists of ProductResponse: four plain variants and four grouped ones. Attributes, product
 * attributes, product parts and manufacturers each have their own response type.
 */
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Products;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    public interface IProductService
    {
        /// <summary>
        /// GetProductAttributesAsync and GetAttributesAsync return different element types,
        /// ProductAttributeResponse and AttributeResponse. Their results cannot go into one list
        /// without conversion.
        /// </summary>
        Task<RestResponse<List<ProductAttributeResponse>>> GetProductAttributesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<AttributeResponse>>> GetAttributesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// GetProductsAsync, GetSydabexProductsAsync, GetClientProductsAsync and
        /// GetStandardProductsAsync all yield ProductResponse, so a caller that merges them must
        /// handle a product appearing in more than one list.
        /// </summary>
        Task<RestResponse<List<ProductResponse>>> GetProductsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ProductResponse>>> GetSydabexProductsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ProductResponse>>> GetClientProductsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ProductPartResponse>>> GetProductPartsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ProductResponse>>> GetStandardProductsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// The four grouped variants return the same ProductResponse type as the plain ones. The
        /// element type alone does not tell a caller which call produced a list, so callers must
        /// track the source themselves.
        /// </summary>
        Task<RestResponse<List<ProductResponse>>> GetGroupedProductsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ProductResponse>>> GetSydabexGroupedProductsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ProductResponse>>> GetStandardGroupedProductsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ProductResponse>>> GetClientGroupedProductsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ManufacturerResponse>>> GetManufacturersAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
    }
}
