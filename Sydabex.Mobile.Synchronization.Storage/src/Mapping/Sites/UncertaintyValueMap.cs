/*
 * Maps the UncertaintyValue entity to a table named UncertaintyValue.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Sites
{
    /// <summary>
    /// Only the table name is configured; everything else follows conventions.
    /// </summary>
    public class UncertaintyValueMap : IEntityTypeConfiguration<UncertaintyValue>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<UncertaintyValue> builder)
        {
            //Table name mapping
            builder.ToTable(@"UncertaintyValue");
        }
    }
}
