/*
 * Maps ServiceOrderItemStatusAttribute rows, which exist only under a single
 * ServiceOrderItemStatus.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderItemStatusAttributeMap : IEntityTypeConfiguration<ServiceOrderItemStatusAttribute>
{
    public void Configure(EntityTypeBuilder<ServiceOrderItemStatusAttribute> builder)
    {
        builder.ToTable(nameof(ServiceOrderItemStatusAttribute));

        // Id is declared explicitly as the primary key.
        builder.HasKey(g => g.Id);

        // Deleting a status removes all of its attributes through cascade.
        builder.HasOne(soise => soise.ServiceOrderItemStatus)
            .WithMany(sois => sois.ServiceOrderItemStatusAttributes)
            .HasForeignKey(soise => soise.ServiceOrderItemStatusId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
