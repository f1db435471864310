/*
 * Configures EF Core storage for ServiceParameter entities by naming the table they map to.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceParameterMap : IEntityTypeConfiguration<ServiceParameter>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceParameter> builder)
        {
            // No other mapping is set here, so EF Core conventions decide the key and any
            // relationships.
            builder.ToTable("ServiceParameter");
        }
    }
}
