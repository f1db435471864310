/*
 * Maps ServiceOrderItem to its table and sets up its two parent links, both of which cascade on
 * delete.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderItemMap : IEntityTypeConfiguration<ServiceOrderItem>
{
    public void Configure(EntityTypeBuilder<ServiceOrderItem> builder)
    {
        builder.ToTable(nameof(ServiceOrderItem));

        // Deleting either the asset service record or the service order removes the item, and that
        // delete carries on to its tasks, their fields and its status history.
        builder.HasOne(soi => soi.AssetServiceRecord)
            .WithMany(a => a.ServiceOrderItems)
            .HasForeignKey(soi => soi.AssetServiceRecordId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.HasOne(soi => soi.ServiceOrder)
            .WithMany(so => so.ServiceOrderItems)
            .HasForeignKey(soi => soi.ServiceOrderId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
