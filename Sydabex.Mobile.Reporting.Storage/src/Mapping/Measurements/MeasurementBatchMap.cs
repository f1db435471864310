/*
 * Maps MeasurementBatch to its table and ties each batch to a service order item, so deleting the
 * item cascades and removes its batches.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Measurements;
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Measurements
{
    public class MeasurementBatchMap : IEntityTypeConfiguration<MeasurementBatch>
    {
        public void Configure(EntityTypeBuilder<MeasurementBatch> builder)
        {
            builder.ToTable("MeasurementBatch");

            // This cascade chains with ServiceOrderItemMap: deleting a service order removes its
            // items, and then their batches.
            builder.HasOne<ServiceOrderItem>(measurementBatch => measurementBatch.ServiceOrderItem)
                .WithMany(soi => soi.MeasurementBatches)
                .HasForeignKey(measurementBatch => measurementBatch.ServiceOrderItemId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
