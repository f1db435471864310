/*
 * Repository for categories that adds a single lookup, placing each given product in its category
 * tree.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Models.Catalog;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Catalog;
using ServiceOrderCommon.Storage.Repositories.Catalog.Interfaces;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.Catalog
{
    
    /// <summary>
    /// Repositorio de Categorias
    /// </summary>
    public class CategoryRepository :
        BaseOrderRepository<Category>,
        ICategoryRepository
    {
        public CategoryRepository(OrderDbContext context)
            : base(context)
        {
            //empty
        }

        public async Task<List<ProductCategoryView>> GetProductCategoryViewsAsync(int[] productIds)
        {
            // Products whose ids are not found produce no row. When a category has no
            // RootCategoryId, it counts as its own root. For example, a product in top-level
            // category 5 gives CategoryId 5 and RootCategoryId 5. Distinct then drops rows that
            // are identical.
            return await Context.Products.Where(item => productIds.Contains(item.Id))
                .Select(item => new ProductCategoryView
                {
                    ProductId = item.Id,
                    CategoryId = item.CategoryId,
                    ParentCategoryId = item.Category.ParentCategoryId,
                    RootCategoryId = item.Category.RootCategoryId ?? item.Category.Id
                }).Distinct().ToListAsync();
        }
    }
}
