/*
 * Maps ServiceGroup entities to their table in the EF Core model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceGroupMap : IEntityTypeConfiguration<ServiceGroup>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceGroup> builder)
        {
            // Everything beyond the table name, such as the primary key and the relationships,
            // comes from EF Core conventions.
            builder.ToTable("ServiceGroup");
        }
    }
}
