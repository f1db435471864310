/*
 * Maps MeasurementTool to its table with a generated key, linking a service order item to a tool.
 * Each row belongs to a service order item and is removed with it, and optionally points to a tool
 * whose deletion only clears ToolId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Measurements
{
    public class MeasurementToolMap : IEntityTypeConfiguration<MeasurementTool>
    {
        public void Configure(EntityTypeBuilder<MeasurementTool> builder)
        {
            builder.ToTable("MeasurementTool");
            builder.HasKey(s => s.Id);

            builder.Property(s => s.Id).ValueGeneratedOnAdd();

            builder.HasOne<ServiceOrderItem>(item => item.ServiceOrderItem)
                .WithMany(item => item.MeasurementTools)
                .HasForeignKey(item => item.ServiceOrderItemId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne<Tool>(item => item.Tool)
                .WithMany(item => item.MeasurementTools)
                .HasForeignKey(item => item.ToolId)
                .OnDelete(DeleteBehavior.SetNull);

            // The ToolId index has a fixed name and is not unique, so one tool can be referenced
            // by many MeasurementTool rows.
            builder.HasIndex(item => item.ToolId).HasName("IX_ToolId");
        }
    }
}
