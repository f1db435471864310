/*
 * Configures the MeasurementTool table with three links: the owning ServiceOrderItem, the
 * underlying Tool, and a main tool that is itself a MeasurementTool row. Only deleting the service
 * order item removes measurement tools.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Measurements;

public class MeasurementToolMap : IEntityTypeConfiguration<MeasurementTool>
{
    public void Configure(EntityTypeBuilder<MeasurementTool> builder)
    {
        // Table Name
        _ = builder.ToTable("MeasurementTool");

        // Measurement tools are deleted along with their service order item.
        _ = builder.HasOne(typeof(ServiceOrderItem), "ServiceOrderItem")
            .WithMany(nameof(ServiceOrderItem.MeasurementTools))
            .HasForeignKey(nameof(MeasurementTool.ServiceOrderItemId))
            .OnDelete(DeleteBehavior.Cascade);

        // Deleting a Tool only clears ToolId, leaving the measurement tool in place.
        _ = builder.HasOne(typeof(Tool), "Tool")
            .WithMany(nameof(Tool.MeasurementTools))
            .HasForeignKey(nameof(MeasurementTool.ToolId))
            .OnDelete(DeleteBehavior.SetNull);

        // Self-reference: MainMeasurementToolId points at another MeasurementTool; deleting that
        // row clears the pointer, and no inverse collection is defined.
        _ = builder.HasOne(typeof(MeasurementTool), "MainMeasurementTool")
            .WithMany()
            .HasForeignKey(nameof(MeasurementTool.MainMeasurementToolId))
            .OnDelete(DeleteBehavior.SetNull);
    }
}
