/*
 * Maps EnvironmentFactor to its table, fixes the decimal shape of the factor value and its range
 * bounds, and keeps the locally-added flag out of storage.
 */
using MeasurementCommon.Domain.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;

namespace Measurement.Storage.Mapping
{
    internal class EnvironmentFactorMap : IEntityTypeConfiguration<EnvironmentFactor>
    {
        public void Configure(EntityTypeBuilder<EnvironmentFactor> builder)
        {
            builder.ToTable("EnvironmentFactor");

            // Precision 12 with scale 5 allows 7 integer digits and 5 decimals, so 1234567.12345
            // fits.
            builder.Property(item => item.FactorValue)
                .HasPrecision(12, 5);

            builder.Property(item => item.ValidRangeMin)
                .HasPrecision(12, 5);

            builder.Property(item => item.ValidRangeMax)
                .HasPrecision(12, 5);

            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
