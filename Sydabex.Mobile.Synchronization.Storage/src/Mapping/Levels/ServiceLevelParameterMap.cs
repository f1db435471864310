/*
 * Tells EF Core which table holds ServiceLevelParameter entities once this configuration is
 * applied to the model builder.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceLevelParameterMap : IEntityTypeConfiguration<ServiceLevelParameter>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceLevelParameter> builder)
        {
            // The key, the columns and the relationships are left to EF Core conventions because
            // none are configured here.
            builder.ToTable("ServiceLevelParameter");
        }
    }
}
