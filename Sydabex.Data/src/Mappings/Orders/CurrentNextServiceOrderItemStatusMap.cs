/*
 * Maps CurrentNextServiceOrderItemStatus to its own table as a link row that pairs a current
 * status with the status that may follow it, each through its own relationship and foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class CurrentNextServiceOrderItemStatusMap : IEntityTypeConfiguration<CurrentNextServiceOrderItemStatus>
    {
        public void Configure(EntityTypeBuilder<CurrentNextServiceOrderItemStatus> builder)
        {
            builder.ToTable("CurrentNextServiceOrderItemStatus");

            // A status lists the rows that name it as next in its CurrentStatuses collection, and
            // deleting it clears NextAfterCurrentStatusId instead of deleting the row.
            builder.HasOne(sois => sois.NextAfterCurrentStatus)
                .WithMany(sois => sois.CurrentStatuses)
                .HasForeignKey(sois => sois.NextAfterCurrentStatusId)
                .OnDelete(DeleteBehavior.SetNull);

            // Deleting the current status likewise only clears CurrentStatusId.
            builder.HasOne(sois => sois.CurrentStatus)
                .WithMany(sois => sois.NextAfterCurrentStatuses)
                .HasForeignKey(sois => sois.CurrentStatusId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
