/*
 * Adds product queries to the base repository: category ids, sibling product ids, and two
 * specification counts that both take a ProductStandardCounterFilter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Catalog;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Products.Filters;


namespace MeasurementCommon.Storage.Repositories.Products.Interfaces;

public interface IProductRepository : IBaseMeasurementRepository<Product>
{
    Task<int[]> GetProductCategoryIdsAsync(int productId);
    Task<int> GetProductSpecificationsByCategoryCountAsync(ProductStandardCounterFilter filter);
    Task<List<int>> GetSiblingsProductIdsAsync(int productId);
    Task<int> GetProductFamilySpecificationCountAsync(ProductStandardCounterFilter filter);
}
