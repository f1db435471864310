/*
 * Maps the UncertaintyComponent entity to a table named UncertaintyComponent.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Sites
{
    /// <summary>
    /// The table name is fixed explicitly; keys and relations come from conventions.
    /// </summary>
    public class UncertaintyComponentMap : IEntityTypeConfiguration<UncertaintyComponent>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<UncertaintyComponent> builder)
        {
            //Table name mapping
            builder.ToTable(@"UncertaintyComponent");
        }
    }
}
