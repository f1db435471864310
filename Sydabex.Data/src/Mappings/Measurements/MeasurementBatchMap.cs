/*
 * Configures how EF Core stores MeasurementBatch: its table, a generated key, a named index on
 * BatchType, and two relationships that decide what happens to a batch when its item or its
 * starter is deleted.
 */
using Sydabex.Database.Extensions;
using Sydabex.Entities.Measurements;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Measurements
{
    public class MeasurementBatchMap : IEntityTypeConfiguration<MeasurementBatch>
    {
        public void Configure(EntityTypeBuilder<MeasurementBatch> builder)
        {
            builder.ToTable("MeasurementBatch");
            builder.HasKey(s => s.Id);

            //Configura o Id com auto-incremento
            builder.Property(s => s.Id).ValueGeneratedOnAdd();


            builder.HasIndex(item => item.BatchType)
                .HasName("IX_BatchType");

            // Deleting a service order item deletes all of its batches.
            builder.HasOne(measurementBatch => measurementBatch.ServiceOrderItem)
                .WithMany(soi => soi.MeasurementBatches)
                .HasForeignKey(measurementBatch => measurementBatch.ServiceOrderItemId)
                .OnDelete(DeleteBehavior.Cascade);

            // The type behind CommencedBy keeps its own MeasurementBatches collection, separate
            // from the one on ServiceOrderItem. Deleting that record only clears CommencedById.
            builder.HasOne(measurementBatch => measurementBatch.CommencedBy)
                .WithMany(soi => soi.MeasurementBatches)
                .HasForeignKey(measurementBatch => measurementBatch.CommencedById)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
