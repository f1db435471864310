/*
 * Supplies the EF Core model configuration for Area entities, which takes effect once the
 * configuration is applied to the model builder.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class AreaMap : IEntityTypeConfiguration<Area>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Area> builder)
        {
            // Only the table name is set here, so keys, columns and relationships follow EF Core
            // conventions.
            builder.ToTable("Area");
        }
    }
}
