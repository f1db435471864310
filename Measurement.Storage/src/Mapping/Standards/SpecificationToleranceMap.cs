/*
 * Maps SpecificationTolerance to its table and stores its Tolerance value object in plain columns
 * of the same row.
 */
using MeasurementCommon.Domain.Models.Standards;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Standards
{
    public class SpecificationToleranceMap : IEntityTypeConfiguration<SpecificationTolerance>
    {
        public void Configure(EntityTypeBuilder<SpecificationTolerance> builder)
        {
            builder.ToTable("SpecificationTolerance");

            // Each owned property is renamed to its bare name, giving the same four column names
            // that the Specification table uses.
            builder.OwnsOne(item => item.Tolerance, mpt =>
            {
                mpt.Property(p => p.Minimum).HasColumnName("Minimum");
                mpt.Property(p => p.Maximum).HasColumnName("Maximum");
                mpt.Property(p => p.Precision).HasColumnName("Precision");
                mpt.Property(p => p.ResolutionCount).HasColumnName("ResolutionCount");
            });
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
