/*
 * Looks up product asset views for a search string by passing the string directly to the injected
 * product repository and returning its list; the service adds no filtering, paging or mapping of
 * its own.
 */
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Data.Repositories.Interfaces.Products;
using Sydabex.Data.Views.Products;
using Sydabex.Services.Services.Products.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

#nullable enable

namespace Sydabex.Services.Services.Products
{
    internal sealed class ProductService : IProductService
    {
        private readonly ISydabexContext _sydabexContext;
        private readonly IProductRepository _productRepository;
        public ProductService(ISydabexContext sydabexContext,
                              IProductRepository productRepository)
        {
            _sydabexContext = sydabexContext;            
            _productRepository = productRepository;
        }

        /// <summary>
        /// The search string goes through untouched, so trimming, case handling and the result for
        /// an empty string all depend on the repository.
        /// </summary>
        public async Task<List<ProductAssetView>> GetProductAssetViewsAsync(string productSearchString)
        {
            return await _productRepository.GetProductAssetViewsAsync(productSearchString);
        }
    }
}
