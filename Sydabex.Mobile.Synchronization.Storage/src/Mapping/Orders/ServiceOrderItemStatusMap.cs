/*
 * Maps ServiceOrderItemStatus with optional references to a service group and a service level.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderItemStatusMap : IEntityTypeConfiguration<ServiceOrderItemStatus>
{
    public void Configure(EntityTypeBuilder<ServiceOrderItemStatus> builder)
    {
        builder.ToTable(nameof(ServiceOrderItemStatus));

        // Neither the group nor the level has a collection of statuses; deleting one keeps the
        // status and sets the matching key to null.
        builder.HasOne(sois => sois.ServiceGroup)
            .WithMany()
            .HasForeignKey(sois => sois.ServiceGroupId)
            .OnDelete(DeleteBehavior.SetNull);

        builder.HasOne(sois => sois.ServiceLevel)
            .WithMany()
            .HasForeignKey(sois => sois.ServiceLevelId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
