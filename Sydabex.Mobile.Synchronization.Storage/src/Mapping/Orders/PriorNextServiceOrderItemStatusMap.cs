/*
 * Tells EF Core how to store PriorNextServiceOrderItemStatus rows: a table named after the class,
 * plus two separate relationships, each with its own foreign key and inverse collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class PriorNextServiceOrderItemStatusMap : IEntityTypeConfiguration<PriorNextServiceOrderItemStatus>
{
    public void Configure(EntityTypeBuilder<PriorNextServiceOrderItemStatus> builder)
    {
        builder.ToTable(nameof(PriorNextServiceOrderItemStatus));

        // Both links use SetNull, so deleting either referenced record keeps this row and only
        // clears that key, which needs a nullable key property.
        builder.HasOne(sois => sois.NextAfterPriorStatus)
            .WithMany(sois => sois.PriorStatuses)
            .HasForeignKey(sois => sois.NextAfterPriorStatusId)
            .OnDelete(DeleteBehavior.SetNull);

        // Pairing each reference with its own inverse collection keeps EF from confusing the two
        // links.
        builder.HasOne(sois => sois.PriorStatus)
            .WithMany(sois => sois.NextAfterPriorStatuses)
            .HasForeignKey(sois => sois.PriorStatusId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
