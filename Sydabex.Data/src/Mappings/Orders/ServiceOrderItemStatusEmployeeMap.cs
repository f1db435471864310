/*
 * Maps the link between a service order item status and an employee. Deleting either the employee
 * or the status deletes the matching link rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    internal class ServiceOrderItemStatusEmployeeMap : IEntityTypeConfiguration<ServiceOrderItemStatusEmployee>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemStatusEmployee> builder)
        {
            builder.ToTable("ServiceOrderItemStatusEmployee");

            // WithMany() gives Employee no collection of these links, so they are reached from the
            // status side through ServiceOrderItemStatusEmployees.
            builder.HasOne(soise => soise.Employee)
                .WithMany()
                .HasForeignKey(soise => soise.EmployeeId)
                .OnDelete(DeleteBehavior.Cascade);
            
            builder.HasOne(soise => soise.ServiceOrderItemStatus)
                .WithMany(sois => sois.ServiceOrderItemStatusEmployees)
                .HasForeignKey(soise => soise.ServiceOrderItemStatusId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
