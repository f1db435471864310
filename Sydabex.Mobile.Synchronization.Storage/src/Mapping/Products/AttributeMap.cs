/*
 * Maps the products Attribute entity to a table named Attribute.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Products;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Products
{
    /// <summary>
    /// The entity type is written with its full namespace here and in Configure, and only its table
    /// name is configured.
    /// </summary>
    public class AttributeMap : IEntityTypeConfiguration<Sydabex.Mobile.Synchronization.Domain.Models.Products.Attribute>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Sydabex.Mobile.Synchronization.Domain.Models.Products.Attribute> builder)
        {
            //Table name mapping
            builder.ToTable(@"Attribute");
        }
    }
}
