/*
 * Maps MeasurementPointToolRange, a row tying a measurement point to a tool range together with
 * its own tool limits, resolution, uncertainty and an owned tool tolerance stored in the same
 * table. Both links cascade, so a row is removed when either its measurement point or its tool
 * range is deleted.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Domain.Models.Tools;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Database.Extensions;

namespace Measurement.Storage.Mapping.Measurements
{
    public class MeasurementPointToolRangeMap : IEntityTypeConfiguration<MeasurementPointToolRange>
    {
        public void Configure(EntityTypeBuilder<MeasurementPointToolRange> builder)
        {
            builder.ToTable("MeasurementPointToolRange");

            builder.HasKey(item => item.Id);

            builder
                .Property(item => item.Id)
                .ValueGeneratedOnAdd();

            // Scale 9 within precision 18 leaves 9 integer digits, so the limits here reach
            // 999999999.999999999. MeasurementPoint stores its ToolRangeMin and ToolRangeMax with
            // 12 integer digits and scale 6.
            builder
                .Property(item => item.ToolRangeMin)
                .HasPrecision(18, 9);

            builder
                .Property(item => item.ToolRangeMax)
                .HasPrecision(18, 9);

            builder
                .Property(item => item.ToolResolution)
                .HasPrecision(21, 9);

            builder
                .Property(item => item.ToolUncertainty)
                .HasPrecision(18, 9);

            // WithMany() configures no collection on the tool range side, so these rows are
            // reached from the row itself or from the measurement point.
            builder.HasOne(mp => mp.ToolRange)
                .WithMany()
                .HasForeignKey(mp => mp.ToolRangeId)
                .OnDelete(DeleteBehavior.Cascade);

            // The owned columns reuse the names MeasurementPoint gives its ToolTolerance, each set
            // here to precision 21 with scale 9.
            builder.OwnsOne(item => item.ToolTolerance, st =>
            {
                st
                    .Property(p => p.Minimum)
                    .HasColumnName("ToolToleranceMin")
                    .HasPrecision(21, 9);

                st
                    .Property(p => p.Maximum)
                    .HasColumnName("ToolToleranceMax")
                    .HasPrecision(21, 9);

                st
                    .Property(p => p.Precision)
                    .HasColumnName("ToolPrecision")
                    .HasPrecision(21, 9);

                st
                    .Property(p => p.ResolutionCount)
                    .HasColumnName("ToolResolutionCount")
                    .HasPrecision(21, 9);
            });

            builder
                .HasOne(st => st.MeasurementPoint)
                .WithMany(st => st.MeasurementPointToolRanges)
                .HasForeignKey(item => item.MeasurementPointId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
