/*
 * Maps service order item statuses, each pointing to a service group and a service level. Deleting
 * a group or a level keeps the status but clears that reference.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderItemStatusMap : IEntityTypeConfiguration<ServiceOrderItemStatus>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemStatus> builder)
        {
            builder.ToTable("ServiceOrderItemStatus");

            // WithMany() is called without a navigation, so neither the group nor the level gets a
            // collection of statuses.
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
}
