/*
 * Configures EF Core storage for ServiceGroupReport entities by naming the table they map to.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceGroupReportMap : IEntityTypeConfiguration<ServiceGroupReport>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceGroupReport> builder)
        {
            // No key or relationship is set here, so EF Core conventions infer them from the
            // entity type.
            builder.ToTable("ServiceGroupReport");
        }
    }
}
