/*
 * Maps Department to a table named after the class and relates many departments to one Company
 * through CompanyId; the SetNull rule requires that key to be nullable.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Companies;

namespace ServiceOrder.Storage.Mapping.Companies
{
    public class DepartmentMap : IEntityTypeConfiguration<Department>
    {
        public void Configure(EntityTypeBuilder<Department> builder)
        {
            // IsLocallyAdded is kept out of the table and never persisted.
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable($"{typeof(Department).Name}");

            // Removing a company leaves its departments in place with CompanyId set to null.
            builder.HasOne(item => item.Company)
                .WithMany()
                .HasForeignKey(item => item.CompanyId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
