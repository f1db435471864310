/*
 * Configures EF Core storage for ReportVariant entities by naming their table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ReportVariantMap : IEntityTypeConfiguration<ReportVariant>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ReportVariant> builder)
        {
            // Only the table name is set, so EF Core conventions determine the primary key and the
            // relationships.
            builder.ToTable("ReportVariant");
        }
    }
}
