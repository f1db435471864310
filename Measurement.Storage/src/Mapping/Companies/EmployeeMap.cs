/*
 * Maps Employee to the Employee table and stores it in the same rows as Customer through a
 * one-to-one link on Id.
 */
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Companies;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Companies
{
    internal class EmployeeMap : IEntityTypeConfiguration<Employee>
    {
        #region Methods

        public void Configure(EntityTypeBuilder<Employee> builder)
        {
            #region ToTable
            builder.ToTable("Employee");
            #endregion

            #region Relationships
            // Employee.Id also serves as the foreign key to Customer, with no navigation on either
            // side. Because CustomerMap also targets the Employee table, EF Core treats this as
            // table splitting: one row per Id holds both entities.
            builder.HasOne<MeasurementCommon.Domain.Models.Customers.Customer>()
                .WithOne((string)null)
                .HasForeignKey<Employee>(e => e.Id);
            #endregion

            builder.Ignore(item => item.IsLocallyAdded);
        }
        #endregion
    }
}
