/*
 * Maps ServiceCategory entities to their table when EF Core builds its model from this
 * configuration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceCategoryMap  : IEntityTypeConfiguration<ServiceCategory>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceCategory> builder)
        {
            // No other mapping is declared here, so EF Core conventions cover the keys and the
            // columns.
            builder.ToTable("ServiceCategory");
        }
    }
}
