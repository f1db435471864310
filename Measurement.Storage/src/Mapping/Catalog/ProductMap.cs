/*
 * Maps products to the Product table, keeps one in-memory property out of the database, and links
 * each product to a parent product row.
 */
using MeasurementCommon.Domain.Models.Catalog;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Catalog
{
    /// <summary>
    /// Entity Framework configuration for products: table name and one unstored flag.
    /// </summary>
    public class ProductMap : IEntityTypeConfiguration<Product>
    {
        public void Configure(EntityTypeBuilder<Product> builder)
        {
            builder.ToTable("Product");

            builder.Ignore(item => item.IsLocallyAdded);
            // WithMany() takes no navigation, so the parent has no child collection;
            // ParentGroupedProductId holds the parent's key.
            builder.HasOne(item => item.ParentProduct).WithMany().HasForeignKey(item => item.ParentGroupedProductId);
        }
    }
}
