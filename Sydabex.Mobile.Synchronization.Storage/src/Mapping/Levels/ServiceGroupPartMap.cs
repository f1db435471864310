/*
 * Tells EF Core which table stores ServiceGroupPart entities when this configuration is applied.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceGroupPartMap : IEntityTypeConfiguration<ServiceGroupPart>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceGroupPart> builder)
        {
            // Only the table name is configured, and EF Core conventions decide the key and the
            // columns.
            builder.ToTable("ServiceGroupPart");
        }
    }
}
