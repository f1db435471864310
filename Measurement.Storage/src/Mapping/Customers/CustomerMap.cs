/*
 * Maps Customer onto the Employee table, the same table EmployeeMap uses, so both entity types
 * share one row per Id.
 */
using MeasurementCommon.Domain.Models.Customers;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Customers
{
    internal class CustomerMap : IEntityTypeConfiguration<Customer>
    {
        #region Methods

        public void Configure(EntityTypeBuilder<Customer> builder)
        {
            #region ToTable
            builder.ToTable("Employee");
            #endregion

            #region Keys

            // The key is the Id property, shared with Employee as its key and foreign key; HasName
            // only names the primary key constraint "Id".
            builder.HasKey(k => k.Id).HasName("Id");
            #endregion

            #region Properties
            // FirstName and LastName are stored in CustomerFirstName and CustomerLastName, not in
            // columns named after the properties.
            builder.Property(p => p.FirstName).HasColumnName("CustomerFirstName");
            builder.Property(p => p.LastName).HasColumnName("CustomerLastName");
            #endregion

            builder.Ignore(item => item.IsLocallyAdded);
        }
        #endregion
    }
}
