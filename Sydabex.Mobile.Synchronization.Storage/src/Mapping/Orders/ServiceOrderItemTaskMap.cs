/*
 * Maps ServiceOrderItemTask rows, each of which belongs to one service order item.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderItemTaskMap : IEntityTypeConfiguration<ServiceOrderItemTask>
{
    public void Configure(EntityTypeBuilder<ServiceOrderItemTask> builder)
    {
        builder.ToTable(nameof(ServiceOrderItemTask));

        // Tasks are removed with their item, and their fields go with them through the cascade in
        // ServiceOrderItemFieldsMap.
        builder.HasOne(sois => sois.ServiceOrderItem)
            .WithMany(serviceOrderItem => serviceOrderItem.ServiceOrderItemTasks)
            .HasForeignKey(sois => sois.ServiceOrderItemId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
