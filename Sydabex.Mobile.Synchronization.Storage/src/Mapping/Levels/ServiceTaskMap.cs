/*
 * Maps ServiceTask entities to their table in the EF Core model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceTaskMap : IEntityTypeConfiguration<ServiceTask>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceTask> builder)
        {
            // Only the table name is configured, and the key and the relationships follow EF Core
            // conventions.
            builder.ToTable("ServiceTask");
        }
    }
}
