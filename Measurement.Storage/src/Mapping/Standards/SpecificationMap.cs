/*
 * Maps Specification to its table. The Tolerance value object is stored as owned columns in the
 * same row, the range and resolution decimals get a fixed precision, and two properties are
 * excluded from storage.
 */
using MeasurementCommon.Domain.Models.Standards;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;


namespace Measurement.Storage.Mapping.Standards
{
    internal class SpecificationMap : IEntityTypeConfiguration<Specification>
    {
        public void Configure(EntityTypeBuilder<Specification> builder)
        {
            builder.ToTable("Specification");

            // An owned type would get column names with a Tolerance prefix, but HasColumnName
            // keeps them as plain Minimum, Maximum, Precision and ResolutionCount.
            builder.OwnsOne(item => item.Tolerance, mpt =>
            {
                mpt.Property(p => p.Minimum).HasColumnName("Minimum");
                mpt.Property(p => p.Maximum).HasColumnName("Maximum");
                mpt.Property(p => p.Precision).HasColumnName("Precision");
                mpt.Property(p => p.ResolutionCount).HasColumnName("ResolutionCount");
            });
            // Precision 21 with scale 9 leaves 12 digits before the point, so
            // 123456789012.123456789 fits exactly.
            builder.Property(m => m.Resolution).HasPrecision(21, 9);
            builder.Property(m => m.RangeMin).HasPrecision(21, 9);
            builder.Property(m => m.RangeMax).HasPrecision(21, 9);
            // IsRangeStartExcluded is not stored, so after loading it holds its default value.
            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.IsRangeStartExcluded);
        }
    }
}
