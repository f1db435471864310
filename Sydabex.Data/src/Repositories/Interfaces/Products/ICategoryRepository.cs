/*
 * Extends the Category repository with a nullable parent category id for one category and product
 * category views for an array of product ids.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Core.Shared.Models.Catalog;
using Sydabex.Entities.Commons;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Products;

public interface ICategoryRepository : IRepository<Category>
{
    /// <summary>
    /// Returns int?, so callers must handle a null parent id.
    /// </summary>
    Task<int?> GetParentCategoryIdAsync(int categoryId);
    Task<List<ProductCategoryView>> GetProductCategoryViewsAsync(int[] productIds);
}
