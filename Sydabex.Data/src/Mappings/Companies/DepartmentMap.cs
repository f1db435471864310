/*
 * Maps Department with a store-generated key and ties each department to one company, which lists
 * it in its Departments collection. Deleting the company deletes its departments and, through the
 * EmployeeDepartment cascade, their employee assignments.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class DepartmentMap : IEntityTypeConfiguration<Department>
    {
        public void Configure(EntityTypeBuilder<Department> builder)
        {

            // Table
            builder.ToTable("Department");

            // Primary Key
            builder.HasKey(item => item.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Relations


            // Department has one Company
            builder.HasOne(item => item.Company)
                .WithMany(company => company.Departments)
                .HasForeignKey(item => item.CompanyId)
                .OnDelete(DeleteBehavior.Cascade);

            
        }
    }
}
