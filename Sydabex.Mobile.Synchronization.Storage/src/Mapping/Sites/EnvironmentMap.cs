/*
 * Maps the sites Environment entity to a table named Environment.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Sites
{
    /// <summary>
    /// The entity type is written with its Domain.Models.Sites prefix, and only its table name is
    /// configured.
    /// </summary>
    public class EnvironmentMap : IEntityTypeConfiguration<Domain.Models.Sites.Environment>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Domain.Models.Sites.Environment> builder)
        {
            //Table name mapping
            builder.ToTable(@"Environment");
        }
    }
}
