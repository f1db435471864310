/*
 * Configures EF Core storage for ServiceMeasurement entities by naming their table when the model
 * is built.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceMeasurementMap : IEntityTypeConfiguration<ServiceMeasurement>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceMeasurement> builder)
        {
            // No keys or relationships are declared, so EF Core conventions supply them.
            builder.ToTable("ServiceMeasurement");
        }
    }
}
