/*
 * Maps CurrentNextServiceOrderItemStatus to its table and sets two foreign-key links from each row
 * to status records, one for the current status and one for the next.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders
{
    public class CurrentNextServiceOrderItemStatusMap : IEntityTypeConfiguration<CurrentNextServiceOrderItemStatus>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<CurrentNextServiceOrderItemStatus> builder)
        {
            //Table name mapping
            builder.ToTable(@"CurrentNextServiceOrderItemStatus");
            // Deleting the status referenced as NextAfterCurrentStatus sets
            // NextAfterCurrentStatusId to null on this row instead of deleting the row.
            builder.HasOne(sois => sois.NextAfterCurrentStatus).WithMany(sois => sois.CurrentStatuses).HasForeignKey(sois => sois.NextAfterCurrentStatusId).OnDelete(DeleteBehavior.SetNull);
            // CurrentStatus follows the same rule: deleting it nulls CurrentStatusId and keeps the
            // row.
            builder.HasOne(sois => sois.CurrentStatus).WithMany(sois => sois.NextAfterCurrentStatuses).HasForeignKey(sois => sois.CurrentStatusId).OnDelete(DeleteBehavior.SetNull);
        }
    }
}
