/*
 * Tells EF Core which table holds ReportVariableValue entities once this configuration is applied
 * to the model builder.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ReportVariableValueMap : IEntityTypeConfiguration<ReportVariableValue>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ReportVariableValue> builder)
        {
            // The key, the columns and the relationships are inferred by EF Core conventions, not
            // configured here.
            builder.ToTable("ReportVariableValue");
        }
    }
}
