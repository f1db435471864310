/*
 * Configures the Employee table and ties each Employee to a Customer one-to-one through Id, which
 * is both primary and foreign key; CustomerMap targets the same table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Companies;

namespace ServiceOrder.Storage.Mapping.Companies
{
    public class EmployeeMap : IEntityTypeConfiguration<Employee>
    {
        public void Configure(EntityTypeBuilder<Employee> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable($"{typeof(Employee).Name}");

            // Neither side has a navigation, so this link exists only in the model; it is what
            // lets EF share the Employee row between the two types.
            builder
                .HasOne<Customer>()
                .WithOne()
                .HasForeignKey<Employee>(e => e.Id);
        }
    }
}
