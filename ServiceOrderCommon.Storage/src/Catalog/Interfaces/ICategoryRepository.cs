/*
 * Adds to the shared int-keyed repository for Category one batch query that takes an array of
 * product ids and returns ProductCategoryView records.
 */
using Sydabex.Core.Shared.Models.Catalog;
using ServiceOrderCommon.Domain.Models.Catalog;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Catalog.Interfaces
{
    public interface ICategoryRepository : IBaseOrderRepository<Category>
    {
        Task<List<ProductCategoryView>> GetProductCategoryViewsAsync(int[] productIds);
    }
}
