/*
 * Configures the Measurement table: one renamed column and six foreign-key links. When a batch,
 * point or service order item is deleted, its measurements are deleted too. When a condition,
 * measurement tool or additional tool is deleted, the measurement stays and only that key is set
 * to null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Measurements;

public class MeasurementMap : IEntityTypeConfiguration<Measurement>
{
    public void Configure(EntityTypeBuilder<Measurement> builder)
    {
        // Table Name
        _ = builder.ToTable("Measurement");

        // Stores the nullable double CalculatedUncertainty in the column named in HasColumnName;
        // that string must match the database column exactly.
        _ = builder.Property<double?>("CalculatedUncertainty").HasColumnName("CalculatedUncertanty");

        _ = builder.HasOne(typeof(MeasurementBatch), "MeasurementBatch")
            .WithMany(nameof(MeasurementBatch.Measurements))
            .HasForeignKey(nameof(Measurement.MeasurementBatchId))
            .OnDelete(DeleteBehavior.Cascade);

        _ = builder.HasOne(typeof(MeasurementCondition), "MeasurementCondition")
            .WithMany(nameof(MeasurementCondition.Measurements))
            .HasForeignKey(nameof(Measurement.MeasurementConditionId))
            .OnDelete(DeleteBehavior.SetNull);

        _ = builder.HasOne(typeof(MeasurementPoint), "MeasurementPoint")
            .WithMany(nameof(MeasurementPoint.Measurements))
            .HasForeignKey(nameof(Measurement.MeasurementPointId))
            .OnDelete(DeleteBehavior.Cascade);

        _ = builder.HasOne(typeof(MeasurementTool), "MeasurementTool")
            .WithMany(nameof(MeasurementTool.Measurements))
            .HasForeignKey(nameof(Measurement.MeasurementToolId))
            .OnDelete(DeleteBehavior.SetNull);

        // MeasurementTool is referenced a second time here; with no inverse collection, this link
        // stays separate from MeasurementTool.Measurements, which the link above uses.
        _ = builder.HasOne(typeof(MeasurementTool), "MeasurementAdditionalTool")
            .WithMany()
            .HasForeignKey(nameof(Measurement.MeasurementAdditionalToolId))
            .OnDelete(DeleteBehavior.SetNull);

        // Together with the batch link, this gives a measurement two cascading parents.
        _ = builder.HasOne(typeof(ServiceOrderItem), "ServiceOrderItem")
            .WithMany(nameof(ServiceOrderItem.Measurements))
            .HasForeignKey(nameof(Measurement.ServiceOrderItemId))
            .OnDelete(DeleteBehavior.Cascade); 
    }
}
