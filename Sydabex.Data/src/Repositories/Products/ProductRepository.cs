/*
 * Searches products for asset views with raw SQL run through the unit of work, and looks up a
 * product's category id through Entity Framework. The search builds its SQL text in steps. It adds
 * a WHERE clause only when a search term is given and binds the term as a parameter.
 */
#region Usings

using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Products;
using Sydabex.Data.Views.Products;
using Sydabex.Entities.Products;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace Sydabex.Data.Repositories.Products
{
    internal sealed class ProductRepository : Persistence.BaseRepository.Repository<Product>, IProductRepository
    {
        private readonly IUnitOfWork _uow;

        #region Constructors

        public ProductRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        #endregion Constructors

        #region Methods

        public async Task<List<ProductAssetView>> GetProductAssetViewsAsync(
            string productSearchString)
        {
            // The left joins keep products that lack a parent grouped product, part, manufacturer
            // or category, and those columns come back null. A product with several ProductPart
            // rows appears once per part.
            var sql = "SELECT" + Constants.Constants.NewLine +
            "    product.Id as ProductId," + Constants.Constants.NewLine +
            "    product.Name AS ProductName," + Constants.Constants.NewLine +
            "    gp.Name AS ParentProductName," + Constants.Constants.NewLine +
            "    product.IsGeneric," + Constants.Constants.NewLine +
            "    productPart.DisplayPartNumber," + Constants.Constants.NewLine +
            "    product.ManufacturerPartNumber," + Constants.Constants.NewLine +
            "    man.Name as ManufacturerName" + Constants.Constants.NewLine +
            Constants.Constants.NewLine +
            "FROM Product AS product" + Constants.Constants.NewLine +
            "LEFT JOIN Product AS gp ON product.ParentGroupedProductId = gp.Id" + Constants.Constants.NewLine +
            "LEFT JOIN ProductPart AS productPart ON (product.Id = productPart.ProductId)" + Constants.Constants.NewLine +
            "LEFT JOIN Manufacturer AS man ON product.ManufacturerId = man.Id" + Constants.Constants.NewLine +
            "LEFT JOIN Category AS cat ON product.CategoryId=cat.Id";

            // Blank or whitespace input skips filtering, so every joined product row is returned.
            if (!string.IsNullOrWhiteSpace(productSearchString))
            {
                // Wraps the lowercased term in % wildcards, so "Bolt" becomes "%bolt%" and matches
                // any text containing it. The SQL also lowers each column, which makes the match
                // case-insensitive.
                productSearchString = "%" + productSearchString.ToLower() + "%";
                // Every condition reuses the single @ProductSearchString parameter. The conditions
                // are joined with OR, so a hit in any one column includes the row.
                sql += Environment.NewLine + " " + Constants.Constants.NewLine +
                $"Where (lower(man.Name) like @ProductSearchString OR" + Constants.Constants.NewLine +
                "lower(product.Name) like @ProductSearchString OR" + Constants.Constants.NewLine +
                "lower(productPart.DisplayPartNumber) like @ProductSearchString OR" + Constants.Constants.NewLine +
                "lower(product.ManufacturerPartNumber) like @ProductSearchString OR" + Constants.Constants.NewLine +
                "lower(product.ShortDescription) like @ProductSearchString OR" + Constants.Constants.NewLine +
                "lower(productPart.DisplayName) like @ProductSearchString OR" + Constants.Constants.NewLine +
                "lower(cat.Name) like @ProductSearchString)";
            }

            var paramArray = new object[]
            {
                new SqliteParameter("@ProductSearchString", productSearchString)
            };

            // QueryAsync maps each result column to ProductAssetView by its alias or column name.
            var productAssetViews = await _uow.QueryAsync<ProductAssetView>(sql, paramArray);

            return productAssetViews;
        }

        public async Task<int> GetCategoryIdAsync(int productId)
        {
            // Projects only CategoryId, so just that column of the product found by
            // GetEntityAsSource is fetched.
            var result = await GetEntityAsSource(productId)
                .Select(item => new
                {
                    item.CategoryId
                })
                .FirstOrDefaultAsync();

            // Returns 0 both when the product is missing and when its CategoryId is null.
            return result?.CategoryId ?? 0;
        }

        #endregion Methods
    }
}
