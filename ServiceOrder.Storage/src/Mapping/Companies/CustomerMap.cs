/*
 * Maps Customer onto the Employee table and gives its name and email columns a Customer prefix, so
 * a customer and an employee with the same Id share one row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Companies;

namespace ServiceOrder.Storage.Mapping.Companies
{
    internal class CustomerMap : IEntityTypeConfiguration<Customer>
    {
        public void Configure(EntityTypeBuilder<Customer> builder)
        {
            builder.ToTable($"Employee"); //Map to employee table on SQLite
            // HasName sets the primary key constraint's name to Id, and the key property is Id.
            // Together with EmployeeMap's one-to-one link on Id, this splits one table across two
            // entity types.
            builder.HasKey(k => k.Id).HasName("Id");
            builder.Property(p => p.FirstName).HasColumnName("CustomerFirstName");
            builder.Property(p => p.LastName).HasColumnName("CustomerLastName");
            builder.Property(p => p.Email).HasColumnName("CustomerEmail");

            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
