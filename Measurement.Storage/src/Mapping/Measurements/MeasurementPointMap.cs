/*
 * Maps MeasurementPoint to its own table with a database-generated key, a row-version column and
 * fixed decimal precision for its numeric values. The two owned tolerance values, Tolerance and
 * ToolTolerance, are stored as columns of the same table under explicit names. Relationships link
 * a point to a linked point, a main and an additional tool, a measurement set and a tool range. Of
 * these, only the measurement set link cascades on delete.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Domain.Models.Tools;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Database.Extensions;

namespace Measurement.Storage.Mapping.Measurements
{
    class MeasurementPointMap : IEntityTypeConfiguration<MeasurementPoint>
    {
        public void Configure(EntityTypeBuilder<MeasurementPoint> builder)
        {
            builder.ToTable("MeasurementPoint");

            // This is a concurrency token refreshed by the database on every write, so two edits
            // of the same point saved from the same loaded version are detected at save time.
            builder.Property(item => item.DataVersion).IsRowVersion();

            builder.HasKey(item => item.Id);

            // The database supplies Id on insert. Code leaves it at its default so that EF Core
            // treats the point as new.
            builder
                .Property(item => item.Id)
                .ValueGeneratedOnAdd();

            // Precision 18 with scale 6 gives 12 integer and 6 fractional digits, for example
            // 123456789012.123456 at most. The nine properties from ToolRangeMin through
            // ToolResolution use the same setting.
            builder
                .Property(item => item.Nominal)
                .HasPrecision(18, 6);

            builder
                .Property(item => item.ToolRangeMin)
                .HasPrecision(18, 6);

            builder
                .Property(item => item.ToolRangeMax)
                .HasPrecision(18, 6);

            builder
                .Property(item => item.ExpectedValue)
                .HasPrecision(18, 6);

            builder
                .Property(item => item.BaseValue)
                .HasPrecision(18, 6);

            builder
                .Property(item => item.TestValue)
                .HasPrecision(18, 6);

            builder
                .Property(item => item.Resolution)
                .HasPrecision(18, 6);

            builder
                .Property(item => item.RangeMin)
                .HasPrecision(18, 6);

            builder
                .Property(item => item.RangeMax)
                .HasPrecision(18, 6);

            builder
                .Property(item => item.ToolResolution)
                .HasPrecision(18, 6);

            // Keeping 18 digits but scale 9 trades integer range, now 9 digits, for three more
            // fractional digits than the values above.
            builder
                .Property(item => item.ToolUncertainty)
                .HasPrecision(18, 9);

            // The original and raw values use precision 21 with scale 9, keeping 12 integer digits
            // while adding three fractional digits over the (18, 6) values.
            builder
                .Property(st => st.OriginalExpectedValue)
                .HasPrecision(21, 9);

            builder
                .Property(st => st.NominalRaw)
                .HasPrecision(21, 9);

            builder
                .Property(st => st.ToleranceMaximumRaw)
                .HasPrecision(21, 9);

            builder
                .Property(st => st.ToleranceMinimumRaw)
                .HasPrecision(21, 9);

            // Tolerance is an owned value: its members live in columns of the MeasurementPoint
            // table and load with the point. HasColumnName replaces EF Core's default prefixed
            // names such as Tolerance_Minimum.
            builder.OwnsOne(item => item.Tolerance, mpt =>
            {
                mpt.Property(p => p.Minimum).HasColumnName("ToleranceMinimum");

                mpt.Property(p => p.Maximum).HasColumnName("ToleranceMaximum");

                mpt.Property(p => p.Precision).HasColumnName("Precision");

                mpt.Property(p => p.ResolutionCount).HasColumnName("ResolutionCount");
            });

            // The Tool-prefixed names keep these four values apart from Tolerance's columns in the
            // same table. Here Precision maps to ToolPrecision, while Tolerance uses the plain
            // Precision column.
            builder.OwnsOne(item => item.ToolTolerance, mpt =>
            {
                mpt.Property(p => p.Minimum).HasColumnName("ToolToleranceMin");

                mpt.Property(p => p.Maximum).HasColumnName("ToolToleranceMax");

                mpt.Property(p => p.Precision).HasColumnName("ToolPrecision");

                mpt.Property(p => p.ResolutionCount).HasColumnName("ToolResolutionCount");
            });

            // MeasurementPoint can depend on LinkedMeasurementPoint
            builder
                .HasOne(mp => mp.LinkedMeasurementPoint)
                .WithMany()
                .HasForeignKey(mp => mp.LinkedMeasurementPointId)
                .IsRequired(false)
                .OnDelete(DeleteBehavior.SetNull);

            // MeasurementPoint  depend on MeasurementTool
            builder
                .HasOne(mp => mp.MeasurementTool)
                .WithMany()
                .HasForeignKey(mp => mp.MeasurementToolId)
                .IsRequired(false)
                .OnDelete(DeleteBehavior.SetNull);

            // MeasurementPoint  depend on MeasurementTool
            builder
                .HasOne(mp => mp.MeasurementAdditionalTool)
                .WithMany()
                .HasForeignKey(mp => mp.MeasurementAdditionalToolId)
                .IsRequired(false)
                .OnDelete(DeleteBehavior.SetNull);

            // MEasurementPoint depend on MeasuremendSet
            builder
                .HasOne(item => item.MeasurementSet)
                .WithMany(item => item.MeasurementPoints)
                .HasForeignKey(item => item.MeasurementSetId)
                .OnDelete(DeleteBehavior.Cascade);

            // MeasurementPoint depend on MeasurementTool
            builder
                .HasOne(mp => mp.MeasurementTool)
                .WithMany()
                .HasForeignKey(mp => mp.MeasurementToolId)
                .IsRequired(false);

            // MeasurementPoint depend on ToolRange
            builder
                .HasOne(mp => mp.ToolRange)
                .WithMany(item => item.MeasurementPoints)
                .HasForeignKey(mp => mp.ToolRangeId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
