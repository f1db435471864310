/*
 * Maps PriorNextServiceOrderItemStatus to its own table as a link row that pairs a prior status
 * with the status that may follow it, each through its own relationship and foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class PriorNextServiceOrderItemStatusMap : IEntityTypeConfiguration<PriorNextServiceOrderItemStatus>
    {
        public void Configure(EntityTypeBuilder<PriorNextServiceOrderItemStatus> builder)
        {
            builder.ToTable("PriorNextServiceOrderItemStatus");

            // A status lists the rows that name it as next in its PriorStatuses collection, and
            // deleting it clears NextAfterPriorStatusId instead of deleting the row.
            builder.HasOne(sois => sois.NextAfterPriorStatus)
                .WithMany(sois => sois.PriorStatuses)
                .HasForeignKey(sois => sois.NextAfterPriorStatusId)
                .OnDelete(DeleteBehavior.SetNull);

            // Deleting the prior status likewise only clears PriorStatusId.
            builder.HasOne(sois => sois.PriorStatus)
                .WithMany(sois => sois.NextAfterPriorStatuses)
                .HasForeignKey(sois => sois.PriorStatusId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
