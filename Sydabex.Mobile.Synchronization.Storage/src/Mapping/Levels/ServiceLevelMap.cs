/*
 * Gives EF Core the table name for ServiceLevel entities when this configuration is applied to the
 * model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceLevelMap : IEntityTypeConfiguration<ServiceLevel>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceLevel> builder)
        {
            // This is the only setting, so the key and the relationships come from EF Core
            // conventions.
            builder.ToTable("ServiceLevel");
        }
    }
}
