/*
 * Extends the Product repository with product asset views for a search string and a category id
 * for one product.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Products;
using Sydabex.Entities.Products;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Products;

public interface IProductRepository : IRepository<Product>
{
    Task<List<ProductAssetView>> GetProductAssetViewsAsync(string productSearchString);
    /// <summary>
    /// Returns a plain int, unlike ICategoryRepository.GetParentCategoryIdAsync, so the contract
    /// gives no null to signal a missing category.
    /// </summary>
    Task<int> GetCategoryIdAsync(int productId);
}
