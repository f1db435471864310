/*
 * Configures the MeasurementBatch table and ties each batch to a ServiceOrderItem through
 * ServiceOrderItemId, with ServiceOrderItem.MeasurementBatches as the other side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Measurements;

public class MeasurementBatchMap : IEntityTypeConfiguration<MeasurementBatch>
{
    public void Configure(EntityTypeBuilder<MeasurementBatch> builder)
    {
        // Table Name
        _ = builder.ToTable("MeasurementBatch");

        // Cascade: deleting a ServiceOrderItem deletes its batches, and through MeasurementMap and
        // MeasurementSetMap also their measurements and sets.
        _ = builder.HasOne(typeof(ServiceOrderItem), "ServiceOrderItem")
            .WithMany(nameof(ServiceOrderItem.MeasurementBatches))
            .HasForeignKey(nameof(MeasurementBatch.ServiceOrderItemId))
            .OnDelete(DeleteBehavior.Cascade);
    }
}
