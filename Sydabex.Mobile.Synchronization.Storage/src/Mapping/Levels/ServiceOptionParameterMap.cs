/*
 * Tells EF Core which table stores ServiceOptionParameter entities when this configuration is
 * applied.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceOptionParameterMap : IEntityTypeConfiguration<ServiceOptionParameter>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceOptionParameter> builder)
        {
            // Only the table name is configured, so EF Core conventions infer the primary key and
            // the columns.
            builder.ToTable("ServiceOptionParameter");
        }
    }
}
