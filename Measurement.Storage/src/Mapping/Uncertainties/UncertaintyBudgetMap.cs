/*
 * Maps UncertaintyBudget to its table, fixes the decimal shape of the confidence and the coverage
 * factor, and ignores three properties.
 */
using MeasurementCommon.Domain.Models.Uncertainties;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;

namespace Measurement.Storage.Mapping.Uncertainties
{
    internal sealed class UncertaintyBudgetMap : IEntityTypeConfiguration<UncertaintyBudget>
    {
        public void Configure(EntityTypeBuilder<UncertaintyBudget> builder)
        {
            builder.ToTable("UncertaintyBudget");

            // Scale 12 leaves 6 integer digits for Confidence; CoverageFactor below, at scale 4,
            // stores a value such as 2 as 2.0000.
            builder.Property(item => item.Confidence)
                .HasPrecision(18, 12);

            builder.Property(item => item.CoverageFactor)
                .HasPrecision(18, 4);

            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc);
        }
    }
}
