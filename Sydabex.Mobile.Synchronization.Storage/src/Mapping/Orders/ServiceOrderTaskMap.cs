/*
 * Maps ServiceOrderTask rows, which are tied directly to one service order.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderTaskMap : IEntityTypeConfiguration<ServiceOrderTask>
{
    public void Configure(EntityTypeBuilder<ServiceOrderTask> builder)
    {
        builder.ToTable(nameof(ServiceOrderTask));

        // Deleting an order deletes its tasks; these are separate from the item-level tasks mapped
        // in ServiceOrderItemTaskMap.
        builder.HasOne(so => so.ServiceOrder)
            .WithMany(d => d.ServiceOrderTasks)
            .HasForeignKey(so => so.ServiceOrderId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
