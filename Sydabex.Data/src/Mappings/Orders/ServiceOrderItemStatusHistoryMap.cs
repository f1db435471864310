/*
 * Maps status history rows for service order items, with ids generated by the database. The
 * history is deleted along with its item, including when the item is itself removed by cascade
 * from its service order.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderItemStatusHistoryMap : IEntityTypeConfiguration<ServiceOrderItemStatusHistory>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemStatusHistory> builder)
        {
            builder.ToTable("ServiceOrderItemStatusHistory");

            builder.HasKey(g => g.Id);
            builder.Property(g => g.Id).ValueGeneratedOnAdd();
            
            builder.HasOne(g => g.ServiceOrderItem)
                .WithMany(g => g.ServiceOrderItemStatusHistoryList)
                .HasForeignKey(g => g.ServiceOrderItemId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
