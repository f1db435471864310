/*
 * Maps MeasurementPointTolerance rows, each holding one owned tolerance stored in the unprefixed
 * columns Minimum, Maximum, Precision and ResolutionCount, plus a link to a measurement point.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Database.Extensions;

namespace Measurement.Storage.Mapping.Measurements
{
    public class MeasurementPointToleranceMap : IEntityTypeConfiguration<MeasurementPointTolerance>
    {
        public void Configure(EntityTypeBuilder<MeasurementPointTolerance> builder)
        {
            builder.ToTable("MeasurementPointTolerance");

            builder.Property(item => item.DataVersion).IsRowVersion();

            // With SetNull, deleting a measurement point keeps its tolerance rows and clears their
            // MeasurementPointId. MeasurementPointToolRange rows, by contrast, are deleted with
            // the point.
            builder
                .HasOne(st => st.MeasurementPoint)
                .WithMany(st => st.MeasurementPointTolerances)
                .HasForeignKey(st => st.MeasurementPointId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.OwnsOne(item => item.Tolerance, mpt =>
            {
                mpt.Property(p => p.Minimum).HasColumnName("Minimum");

                mpt.Property(p => p.Maximum).HasColumnName("Maximum");

                mpt.Property(p => p.Precision).HasColumnName("Precision");

                mpt.Property(p => p.ResolutionCount).HasColumnName("ResolutionCount");
            });
        }
    }
}
