/*
 * Tells EF Core which table holds ServiceTaskPriceAttribute entities once this configuration is
 * applied to the model builder.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceTaskPriceAttributeMap : IEntityTypeConfiguration<ServiceTaskPriceAttribute>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceTaskPriceAttribute> builder)
        {
            // No key or relationship is declared here, so EF Core conventions infer both from the
            // entity type.
            builder.ToTable("ServiceTaskPriceAttribute");
        }
    }
}
