/*
 * Maps Employee with a store-generated key and one owning company, whose deletion deletes the
 * employee. It also sets two composite lookup indexes and length caps on four text columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class EmployeeMap : IEntityTypeConfiguration<Employee>
    {
        public void Configure(EntityTypeBuilder<Employee> builder)
        {

            // Table
            builder.ToTable("Employee");

            // Primary Key
            builder.HasKey(item => item.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();


            // Relations

            // Employee has one Company
            builder.HasOne(item => item.Company)
                .WithMany(c => c.Employees)
                .HasForeignKey(item => item.CompanyId)              
                .OnDelete(DeleteBehavior.Cascade);



            // Indices  

            builder.HasIndex(item => new
            {
                item.IsDeleted,
                item.IsLocked
            });

            // Neither index is unique. Because SubscriptionPhone comes first, this one helps
            // lookups by phone, or by phone and email, but not by email alone.
            builder.HasIndex(item => new
            {
               item.SubscriptionPhone,
               item.SubscriptionEmail               
            });

            // Capping these columns at 100 characters gives them bounded column types, which
            // SubscriptionPhone and SubscriptionEmail need to serve as index keys on SQL Server.
            // Setting the caps after the indexes makes no difference, since EF Core builds the
            // model after Configure returns.
            builder.Property(item => item.Alias)
                .HasMaxLength(100);

            builder.Property(item => item.SubscriptionPhone)
                .HasMaxLength(100);

            builder.Property(item => item.SubscriptionEmail)
                .HasMaxLength(100);

            builder.Property(item => item.Title)
                .HasMaxLength(100);


        }
    }
}
