/*
 * Answers category lookups: the parent of one category, and category data for a set of products.
 * The second query starts from the product set reached through the unit of work and follows each
 * product's Category navigation.
 */
#region Usings

using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Products;
using Sydabex.Core.Shared.Models.Catalog;
using Sydabex.Entities.Commons;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace Sydabex.Data.Repositories.Products
{
    internal class CategoryRepository : Persistence.BaseRepository.Repository<Category>, ICategoryRepository
    {
        private readonly IUnitOfWork _uow;

        #region Constructors

        public CategoryRepository(DatabaseContext context, IUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        #endregion Constructors

        #region Methods

        public async Task<int?> GetParentCategoryIdAsync(int categoryId)
        {
            // Returns null both when the category has no parent and when no category has that id,
            // so callers cannot tell the two cases apart.
            var parentCatId = await Source.Where(item => item.Id == categoryId)
                .Select(item => item.ParentCategoryId)
                .FirstOrDefaultAsync();

            return parentCatId;
        }

        public async Task<List<ProductCategoryView>> GetProductCategoryViewsAsync(int[] productIds)
        {
            // Products without a category get CategoryId 0. Contains on the productIds array
            // filters to the requested products, and Distinct drops duplicate rows.
            var productCategoryViews = await _uow.ProductRepository.Source
                .Where(item => productIds.Contains(item.Id))
                .Select(item => new ProductCategoryView
                {
                    ProductId = item.Id,
                    CategoryId = item.CategoryId ?? 0,
                    ParentCategoryId = item.Category.ParentCategoryId,
                    RootCategoryId = item.Category.ParentCategoryId
                })
                .Distinct()
                .ToListAsync();

            return productCategoryViews;
        }

        #endregion Methods
    }
}
