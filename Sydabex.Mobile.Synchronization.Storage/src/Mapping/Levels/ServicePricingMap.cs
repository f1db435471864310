/*
 * Gives EF Core the table name for ServicePricing entities when this configuration is applied to
 * the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServicePricingMap : IEntityTypeConfiguration<ServicePricing>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServicePricing> builder)
        {
            // Everything beyond the table name, such as the primary key, comes from EF Core
            // conventions.
            builder.ToTable("ServicePricing");
        }
    }
}
