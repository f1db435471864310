/*
 * Maps the ProductPartCompatability entity to a table of the same spelling,
 * ProductPartCompatability.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Products;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Products
{
    /// <summary>
    /// Only the table name is configured; renaming this table breaks existing stored data.
    /// </summary>
    public class ProductPartCompatabilityMap : IEntityTypeConfiguration<ProductPartCompatability>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ProductPartCompatability> builder)
        {
            //Table name mapping
            builder.ToTable(@"ProductPartCompatability");
        }
    }
}
