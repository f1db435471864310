/*
 * Maps ServiceOption entities to their table for EF Core while the model is being built.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceOptionMap : IEntityTypeConfiguration<ServiceOption>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceOption> builder)
        {
            // The key and the relationships are not configured here and come from EF Core
            // conventions.
            builder.ToTable("ServiceOption");
        }
    }
}
