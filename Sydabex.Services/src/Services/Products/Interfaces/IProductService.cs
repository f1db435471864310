/*
 * Declares one awaitable search that takes a product search string and returns a list of
 * ProductAssetView results.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Products;

namespace Sydabex.Services.Services.Products.Interfaces
{
    public interface IProductService
    {
        Task<List<ProductAssetView>> GetProductAssetViewsAsync(string productSearchString);
    }
}
