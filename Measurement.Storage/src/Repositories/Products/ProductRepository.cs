/*
 * Answers product questions that reach beyond the Product table: a product's category ids, counts
 * of distinct standards linked to categories or products, and the ids of products grouped with a
 * product. The standard counts start from the unit of work's StandardRepository and apply company
 * filters. The sibling lookup runs raw SQL through the unit of work's QueryAsync.
 */
using System.Linq;
using System.Threading.Tasks;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Catalog;
using MeasurementCommon.Storage.Extensions;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Products.Filters;
using MeasurementCommon.Storage.Repositories.Products.Interfaces;
using MeasurementCommon.Storage.Views;
using Microsoft.EntityFrameworkCore;
using EntityFrameworkQueryableExtensions = Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions;

namespace Measurement.Storage.Repositories.Products
{
    public class ProductRepository : BaseMeasurementRepository<Product>, IProductRepository
    {
        /// <summary>
        /// Injected unit of work that gives access to StandardRepository and to raw SQL queries.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        public ProductRepository(MeasurementDbContext context, IMeasurementUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        public async Task<int[]> GetProductCategoryIdsAsync(int productId)
        {
            var productCategory = await GetEntityAsSource(productId)
                .Select(item => new { item.CategoryId, item.Category.RootCategoryId })
                .FirstOrDefaultAsync();

            // Catches a product id with no matching row and returns an empty array.
            if (productCategory?.CategoryId == null)
            {
                return [];
            }

            // For example, category 7 under root 2 gives [7, 2]. A category with no root, or one
            // that is its own root, gives only [7].
            return productCategory?.RootCategoryId != null &&
                   productCategory.RootCategoryId != productCategory.CategoryId ? [productCategory.CategoryId, productCategory.RootCategoryId.Value] : [productCategory.CategoryId];
        }

        public async Task<int> GetProductSpecificationsByCategoryCountAsync(ProductStandardCounterFilter filter)
        {
            // An empty ItemIds list returns zero without querying. Otherwise standards are
            // filtered by client, vendor and asset company and by the Sydabex flag, projected to a
            // model, and counted after Distinct so duplicate projected rows count once.
            if (filter.ItemIds.Any())
            {
                var query = _uow.StandardRepository.GetCategoryGenericStandards(filter.ItemIds)
                    .FilterByCompanies(filter.ClientCompanyId, filter.VendorCompanyId, filter.AssetCompanyId,
                        filter.IncludeSydabexSpecifications)
                    .SelectStandardModel();

                return await query.Distinct().CountAsync();
            }

            return 0;
        }

        /// <summary>
        /// get the ids of the other products in the product's group together with the id of the group product
        /// </summary>
        public async Task<System.Collections.Generic.List<int>> GetSiblingsProductIdsAsync(int productId)
        {
            // The first branch collects the other children of the product's parent grouped
            // product, leaving the product out. The second branch adds the parent itself. A
            // product without a parent matches neither join and gives an empty list. The id is
            // bound as @ProductId from the anonymous object, not written into the SQL text.
            return await _uow.QueryAsync<int>(@"
                    select distinct Id from (
	                    select sp.Id 
	                    from Product p
	                    join Product gp on gp.Id=p.ParentGroupedProductId
	                    join Product sp on gp.Id=sp.ParentGroupedProductId
	                    where p.Id = @ProductId and sp.Id<>@ProductId
                    union
	                    select gp.Id 
	                    from Product p
	                    join Product gp on gp.Id=p.ParentGroupedProductId
	                    where p.Id = @ProductId
                    ) _products ", new { ProductId = productId });
        }

        public async Task<int> GetProductFamilySpecificationCountAsync(ProductStandardCounterFilter filter)
        {
            // Works like the category count, but it starts from the standards attached to the
            // given product ids.
            if (filter.ItemIds.Any())
            {
                var query = _uow.StandardRepository.GetProductStandards(filter.ItemIds)
                    .FilterByCompanies(filter.ClientCompanyId, filter.VendorCompanyId, filter.AssetCompanyId,
                        filter.IncludeSydabexSpecifications)
                    .SelectStandardModel();

                return await query.Distinct().CountAsync();
            }

            return 0;
        }
    }
}
