using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Products;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Products
{
    /// <summary>
    /// Maps Product to the "Product" table; keys and columns follow EF Core conventions, so
    /// renaming the table here must match the existing local database.
    /// </summary>
    public class ProductMap : IEntityTypeConfiguration<Product>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Product> builder)
        {
            //Table name mapping
            builder.ToTable(@"Product");
        }
    }
}
