/*
 * Maps ServiceOrderItemStatusHistory entries to their own table, and each entry belongs to one
 * service order item.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderItemStatusHistoryMap : IEntityTypeConfiguration<ServiceOrderItemStatusHistory>
{
    public void Configure(EntityTypeBuilder<ServiceOrderItemStatusHistory> builder)
    {
        builder.ToTable(nameof(ServiceOrderItemStatusHistory));

        // History is deleted with its item, including when the item is itself removed by a cascade
        // from its order or its asset service record.
        builder.HasOne(g => g.ServiceOrderItem)
            .WithMany(g => g.ServiceOrderItemStatusHistoryList)
            .HasForeignKey(g => g.ServiceOrderItemId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
