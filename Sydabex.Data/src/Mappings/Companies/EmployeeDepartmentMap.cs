/*
 * Maps EmployeeDepartment as the join row for a many-to-many link between employees and
 * departments, and each side holds an EmployeeDepartments collection. Both foreign keys cascade,
 * so the row goes when either its employee or its department is deleted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class EmployeeDepartmentMap : IEntityTypeConfiguration<EmployeeDepartment>
    {
        /// <summary>
        /// Only Id is the key and no unique index covers EmployeeId with DepartmentId, so the same
        /// employee can be linked to the same department more than once.
        /// </summary>
        public void Configure(EntityTypeBuilder<EmployeeDepartment> builder)
        {

            // Table
            builder.ToTable("EmployeeDepartment");

            // Primary Key
            builder.HasKey(item => item.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();


            // Relations


            // Department has many EmployeeDepartments
            builder.HasOne(item => item.Department)
                .WithMany(item => item.EmployeeDepartments)
                .HasForeignKey(item => item.DepartmentId)
                .OnDelete(DeleteBehavior.Cascade);

            // Employee has many EmployeeDepartments
            builder.HasOne(item => item.Employee)
                .WithMany(item => item.EmployeeDepartments)
                .HasForeignKey(item => item.EmployeeId)
                .OnDelete(DeleteBehavior.Cascade);

        }
    }
}
