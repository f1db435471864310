/*
 * Maps ServiceParameterOverride entities to their table when EF Core builds its model from this
 * configuration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceParameterOverrideMap : IEntityTypeConfiguration<ServiceParameterOverride>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceParameterOverride> builder)
        {
            // The key, the columns and the relationships are left to EF Core conventions because
            // this call is the only setting.
            builder.ToTable("ServiceParameterOverride");
        }
    }
}
