/*
 * Maps service order assignments to a table named after the class, keeps three properties out of
 * the schema, and ties each assignment to a service order, an employee and a department. Each link
 * is one-way, and each one deletes in cascade.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrder.Storage.Mapping.Orders
{
    public class ServiceOrderAssignmentMap : IEntityTypeConfiguration<ServiceOrderAssignment>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderAssignment> builder)
        {
            builder.ToTable(nameof(ServiceOrderAssignment));

            // Ignored properties get no column, so values set on them are neither saved nor
            // loaded.
            builder.Ignore(item => item.CreatedOnUtc);
            builder.Ignore(item => item.UpdatedOnUtc);
            builder.Ignore(item => item.IsLocallyAdded);

            // Deleting the service order, the employee or the department also deletes the
            // assignment rows that point to it.
            builder.HasOne(so => so.ServiceOrder)
                   .WithMany()
                   .HasForeignKey(soa => soa.ServiceOrderId)
                   .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(e => e.Employee)
                   .WithMany()
                   .HasForeignKey(soa => soa.EmployeeId)
                   .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(d => d.Department)
                   .WithMany()
                   .HasForeignKey(soa => soa.DepartmentId)
                   .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
