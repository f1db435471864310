/*
 * Configures EF Core storage for EmployeeDepartment entities by naming the table they are read
 * from and written to.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class EmployeeDepartmentMap : IEntityTypeConfiguration<EmployeeDepartment>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<EmployeeDepartment> builder)
        {
            // The key and the relationships are not set here, so EF Core conventions infer them.
            builder.ToTable("EmployeeDepartment");
        }
    }
}
