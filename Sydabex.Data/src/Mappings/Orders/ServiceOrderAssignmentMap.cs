/*
 * Maps service-order assignments, each row joining one service order, one employee and one
 * department. Deleting any of those three records deletes the assignment rows that point to it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderAssignmentMap : IEntityTypeConfiguration<ServiceOrderAssignment>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderAssignment> builder)
        {

            builder.ToTable("ServiceOrderAssignment");
            builder.HasKey(item => item.Id);
            builder.Property(item => item.Id).ValueGeneratedOnAdd();

            // Because the unique index spans all three ids, order 7 with employee 3 in department
            // 2 can be stored only once, while the same employee on order 7 under department 4 is
            // a separate row.
            builder.HasIndex(item => new { item.ServiceOrderId, item.EmployeeId, item.DepartmentId }).IsUnique()
                .HasName("IX_UniqueAssignment");

            builder.HasOne(so => so.ServiceOrder)
                .WithMany(so => so.ServiceOrderAssignments)
                .HasForeignKey(soa => soa.ServiceOrderId)
                .OnDelete(DeleteBehavior.Cascade);
            
            builder.HasOne(e => e.Employee)
                .WithMany(item => item.ServiceOrderAssignments)
                .HasForeignKey(soa => soa.EmployeeId)
                .OnDelete(DeleteBehavior.Cascade);
            
            builder.HasOne(d => d.Department)
                .WithMany()
                .HasForeignKey(soa => soa.DepartmentId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
