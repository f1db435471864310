/*
 * Maps the ProductAttribute entity to a table named ProductAttribute.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Products;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Products
{
    /// <summary>
    /// The table name is fixed explicitly; all other mapping is left to conventions.
    /// </summary>
    public class ProductAttributeMap : IEntityTypeConfiguration<ProductAttribute>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ProductAttribute> builder)
        {
            //Table name mapping
            builder.ToTable(@"ProductAttribute");
        }
    }
}
