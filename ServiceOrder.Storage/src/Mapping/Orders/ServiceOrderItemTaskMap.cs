/*
 * Maps item tasks and links each one to a service task through a one-way key, and to its owning
 * order item, whose ServiceOrderItemTasks collection is the other side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrder.Storage.Mapping.Orders
{
    internal class ServiceOrderItemTaskMap : IEntityTypeConfiguration<ServiceOrderItemTask>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemTask> builder)
        {
            builder.ToTable("ServiceOrderItemTask");

            builder.HasOne(sois => sois.ServiceTask)
                   .WithMany()
                   .HasForeignKey(sois => sois.ServiceTaskId)
                   .OnDelete(DeleteBehavior.SetNull);

            // Deleting an order item sets ServiceOrderItemId to null on its tasks instead of
            // removing them. Their fields cascade away only when a task itself is deleted.
            builder.HasOne(sois => sois.ServiceOrderItem)
                   .WithMany(soi => soi.ServiceOrderItemTasks)
                   .HasForeignKey(sois => sois.ServiceOrderItemId)
                   .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
