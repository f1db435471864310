/*
 * Maps ServiceGroupRequest entities to their table when EF Core builds its model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceGroupRequestMap : IEntityTypeConfiguration<ServiceGroupRequest>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceGroupRequest> builder)
        {
            // The remaining mapping, including the primary key and any relationships, follows EF
            // Core conventions.
            builder.ToTable("ServiceGroupRequest");
        }
    }
}
