/*
 * Maps ServiceOrderItemPart, which hangs off both a service order and, optionally, one of that
 * order's items, with a different delete rule for each.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderItemPartMap : IEntityTypeConfiguration<ServiceOrderItemPart>
{
    public void Configure(EntityTypeBuilder<ServiceOrderItemPart> builder)
    {
        builder.ToTable(nameof(ServiceOrderItemPart));

        // Deleting a service order deletes its parts outright.
        builder.HasOne(soip => soip.ServiceOrder)
            .WithMany(soi => soi.ServiceOrderParts)
            .HasForeignKey(soip => soip.ServiceOrderId)
            .OnDelete(DeleteBehavior.Cascade);

        // Deleting only an item keeps its parts but clears ServiceOrderItemId, so a part can stay
        // on the order with no item.
        builder.HasOne(soip => soip.ServiceOrderItem)
            .WithMany(soi => soi.ServiceOrderItemParts)
            .HasForeignKey(soip => soip.ServiceOrderItemId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
