/*
 * Configures the MeasurementSet table and places each set under a MeasurementBatch via
 * MeasurementBatchId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Measurements;

public class MeasurementSetMap : IEntityTypeConfiguration<MeasurementSet>
{
    public void Configure(EntityTypeBuilder<MeasurementSet> builder)
    {
        // Table Name
        _ = builder.ToTable("MeasurementSet");

        // Removing a batch removes its sets, and with them their points and fields.
        _ = builder.HasOne(typeof(MeasurementBatch), "MeasurementBatch")
            .WithMany(nameof(MeasurementBatch.MeasurementSets))
            .HasForeignKey(nameof(MeasurementSet.MeasurementBatchId))
            .OnDelete(DeleteBehavior.Cascade);
    }
}
