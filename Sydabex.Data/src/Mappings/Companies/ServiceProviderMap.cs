/*
 * Maps ServiceProvider with a store-generated key and ties it to one company, which lists it in
 * its ServiceProviders collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class ServiceProviderMap : IEntityTypeConfiguration<ServiceProvider>
    {
        /// <summary>
        /// IsRequired makes the company link non-optional, so a provider cannot be saved without a
        /// company. The cascade deletes providers together with their company.
        /// </summary>
        public void Configure(EntityTypeBuilder<ServiceProvider> builder)
        {
            // Table
            builder.ToTable("ServiceProvider");

            // Primary Key
            builder.HasKey(g => g.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Relations


            // ServiceProvider has one Company
            builder.HasOne(item => item.Company)
                .WithMany(item => item.ServiceProviders)
                .HasForeignKey(item => item.CompanyId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);

        }
    }
}
