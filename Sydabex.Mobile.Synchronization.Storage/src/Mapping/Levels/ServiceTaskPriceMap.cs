/*
 * Configures EF Core storage for ServiceTaskPrice entities by naming their table when the model is
 * built.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceTaskPriceMap : IEntityTypeConfiguration<ServiceTaskPrice>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceTaskPrice> builder)
        {
            // The remaining mapping, including the primary key, is left to EF Core conventions.
            builder.ToTable("ServiceTaskPrice");
        }
    }
}
