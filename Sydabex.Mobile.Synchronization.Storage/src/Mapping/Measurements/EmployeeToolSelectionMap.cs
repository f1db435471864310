/*
 * Configures how Entity Framework Core stores EmployeeToolSelection rows: it sets the table name
 * and links each selection to a Tool and to a ServiceOrder. Deleting either of those parents keeps
 * the selection rather than deleting it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Measurements;

public class EmployeeToolSelectionMap : IEntityTypeConfiguration<EmployeeToolSelection>
{
    public void Configure(EntityTypeBuilder<EmployeeToolSelection> builder)
    {
        // Table Name
        _ = builder.ToTable("EmployeeToolSelection");

        // Deleting a Tool sets ToolId to null on its selections; Tool.EmployeeToolSelections is
        // the inverse side.
        _ = builder.HasOne(typeof(Tool), "Tool")
            .WithMany(nameof(Tool.EmployeeToolSelections))
            .HasForeignKey(nameof(EmployeeToolSelection.ToolId))
            .OnDelete(DeleteBehavior.SetNull);

        // Deleting a ServiceOrder likewise clears ServiceOrderId and keeps the selection.
        _ = builder.HasOne(typeof(ServiceOrder), "ServiceOrder")
            .WithMany(nameof(ServiceOrder.EmployeeToolSelections))
            .HasForeignKey(nameof(EmployeeToolSelection.ServiceOrderId))
            .OnDelete(DeleteBehavior.SetNull);
    }
}
