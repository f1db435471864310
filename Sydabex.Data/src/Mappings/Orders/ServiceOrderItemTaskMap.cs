/*
 * Maps service order item tasks, each joining an order item to a service task. Deleting the order
 * item deletes its tasks, and through the field map their fields too. Deleting the service task
 * only clears ServiceTaskId, so tasks already on items remain.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderItemTaskMap : IEntityTypeConfiguration<ServiceOrderItemTask>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemTask> builder)
        {
            builder.ToTable("ServiceOrderItemTask");
            builder.HasKey(s => s.Id);
            builder.Property(s => s.Id).ValueGeneratedOnAdd();

            builder.HasOne(sois => sois.ServiceTask)
                .WithMany(serviceItem => serviceItem.ServiceOrderItemTasks)
                .HasForeignKey(sois => sois.ServiceTaskId)
                .OnDelete(DeleteBehavior.SetNull);
            
            builder.HasOne(sois => sois.ServiceOrderItem)
                .WithMany(serviceOrderItem => serviceOrderItem.ServiceOrderItemTasks)
                .HasForeignKey(sois => sois.ServiceOrderItemId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
