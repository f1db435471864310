/*
 * Maps the Measurement entity for EF Core: its table, a row-version concurrency column, decimal
 * precision for the accuracy class bounds, and links to a batch, tool, condition and point. All
 * four links use SetNull, so deleting any of those keeps the measurements and only clears the
 * matching foreign key.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;

namespace Measurement.Storage.Mapping.Measurements
{
    class MeasurementMap : IEntityTypeConfiguration<MeasurementCommon.Domain.Models.Measurements.Measurement>
    {
        public void Configure(EntityTypeBuilder<MeasurementCommon.Domain.Models.Measurements.Measurement> builder)
        {
            builder.ToTable("Measurement");

            // DataVersion becomes a concurrency token that the database regenerates on each write.
            // A save based on a stale value fails instead of overwriting.
            builder.Property(item => item.DataVersion).IsRowVersion();

            builder
                .HasOne(measurement => measurement.MeasurementBatch)
                .WithMany(measurementBatch => measurementBatch.Measurements)
                .HasForeignKey(measurement => measurement.MeasurementBatchId)
                .OnDelete(DeleteBehavior.SetNull);

            // Precision 21 with scale 9 leaves 12 digits before the point and 9 after, so the
            // widest value is 999999999999.999999999.
            builder
                .Property(st => st.AccuracyClassMin)
                .HasPrecision(21, 9);

            builder
                .Property(st => st.AccuracyClassMax)
                .HasPrecision(21, 9);

            builder
                .HasOne(measurement => measurement.MeasurementTool)
                .WithMany(mTool => mTool.Measurements)
                .HasForeignKey(measurement => measurement.MeasurementToolId)
                .OnDelete(DeleteBehavior.SetNull);

            builder
                .HasOne(measurement => measurement.MeasurementCondition)
                .WithMany(measurementCondition => measurementCondition.Measurements)
                .HasForeignKey(measurement => measurement.MeasurementConditionId)
                .OnDelete(DeleteBehavior.SetNull);

            builder
                .HasOne(measurement => measurement.MeasurementPoint)
                .WithMany(mPoint => mPoint.Measurements)
                .HasForeignKey(measurement => measurement.MeasurementPointId)
                .OnDelete(DeleteBehavior.SetNull);

            // The column name differs from the property name. The column keeps this spelling even
            // if the property is renamed.
            builder.Property(item => item.CalculatedUncertainty).HasColumnName("CalculatedUncertanty");
        }
    }
}
