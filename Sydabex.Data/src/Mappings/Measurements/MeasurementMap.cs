/*
 * Maps Measurement to its table and wires its eight references. Links to the batch, service order
 * item and measurement point cascade, so a measurement is deleted with any of them. Links to both
 * tools, the condition, the updating employee and the uncertainty budget use SetNull, so those
 * rows can be deleted while the measurement stays with that foreign key cleared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Measurements;
using Sydabex.Database.Extensions;

namespace Sydabex.Data.Mappings.Measurements;

public class MeasurementMap : IEntityTypeConfiguration<Measurement>
{
    public void Configure(EntityTypeBuilder<Measurement> builder)
    {
        builder.ToTable("Measurement");
        // The CalculatedUncertainty property is stored in a column spelled CalculatedUncertanty;
        // this name must agree with the table, and editing it makes EF Core read, or migrate to, a
        // different column.
        builder.Property(item => item.CalculatedUncertainty).HasColumnName("CalculatedUncertanty");
        builder.HasKey(s => s.Id);
        builder.Property(s => s.Id).ValueGeneratedOnAdd();
        builder.Property(item => item.AccuracyClass).HasMaxLength(100);
        // Precision 21 with scale 9 keeps 12 digits before the point, for example up to
        // 999999999999.999999999.
        builder.Property(st => st.AccuracyClassMin).HasPrecision(21, 9);
        builder.Property(st => st.AccuracyClassMax).HasPrecision(21, 9);
        // No name is given, so this non-unique index gets the name EF Core derives by convention.
        builder.HasIndex (item => item.Channel);
        builder.HasOne(measurement => measurement.MeasurementBatch)
            .WithMany(measurementBatch => measurementBatch.Measurements)
            .HasForeignKey(measurement => measurement.MeasurementBatchId)
            .OnDelete(DeleteBehavior.Cascade);
        // Deleting a tool clears MeasurementToolId on its measurements instead of removing the
        // measurements.
        builder.HasOne(measurement => measurement.MeasurementTool)
            .WithMany(mTool => mTool.Measurements)
            .HasForeignKey(measurement => measurement.MeasurementToolId)
            .OnDelete(DeleteBehavior.SetNull);
        builder.HasOne(measurement => measurement.MeasurementAdditionalTool)
            .WithMany()
            .HasForeignKey(measurement => measurement.MeasurementAdditionalToolId)
            .OnDelete(DeleteBehavior.SetNull);
        builder.HasOne(measurement => measurement.MeasurementCondition)
            .WithMany(measurementCondition => measurementCondition.Measurements)
            .HasForeignKey(measurement => measurement.MeasurementConditionId)
            .OnDelete(DeleteBehavior.SetNull);
        // A measurement hangs from both a ServiceOrderItem and a MeasurementPoint, and deleting
        // either one removes it.
        builder.HasOne(measurement => measurement.ServiceOrderItem)
            .WithMany(mPoint => mPoint.Measurements)
            .HasForeignKey(measurement => measurement.ServiceOrderItemId)
            .OnDelete(DeleteBehavior.Cascade);
        builder.HasOne(measurement => measurement.MeasurementPoint)
            .WithMany(mPoint => mPoint.Measurements)
            .HasForeignKey(measurement => measurement.MeasurementPointId)
            .OnDelete(DeleteBehavior.Cascade);
        builder.HasOne(measurement => measurement.UpdatedByEmployee)
            .WithMany(mPoint => mPoint.Measurements)
            .HasForeignKey(measurement => measurement.UpdatedById)
            .OnDelete(DeleteBehavior.SetNull);
        builder.HasOne(item => item.UncertaintyBudget)
            .WithMany(item => item.Measurements)
            .HasForeignKey(item => item.UncertaintyBudgetId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
