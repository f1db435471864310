/*
 * Maps Company with a store-generated key, a currency, separate shipping and billing addresses and
 * a unique domain name. Deleting a currency deletes its companies, which in turn cascades to the
 * departments, employees, techniques and other dependents set up in the other maps.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class CompanyMap : IEntityTypeConfiguration<Company>
    {
        public void Configure(EntityTypeBuilder<Company> builder)
        {

            // Table
            builder.ToTable("Company");

            // Primary Key
            builder.HasKey(company => company.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Relaciones


            // Company has one Currency
            builder.HasOne(item => item.Currency)
                .WithMany(item => item.Companies)
                .HasForeignKey(item => item.CurrencyId)
                .OnDelete(DeleteBehavior.Cascade);

            // Addresses use SetNull, so removing an address keeps the company and clears
            // ShippingAddressId or BillingAddressId.
            builder.HasOne(item => item.ShippingAddress)
                .WithMany()
                .HasForeignKey(item => item.ShippingAddressId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(item => item.BillingAddress)
                .WithMany()
                .HasForeignKey(item => item.BillingAddressId)
                .OnDelete(DeleteBehavior.SetNull);


            // Indices

            
            builder.Property(item => item.DomainName)
                .HasMaxLength(100);

            // The 100-character limit above keeps DomainName usable as an index key, and the
            // unique index stops two companies from sharing a domain name.
            builder.HasIndex(asset => asset.DomainName)
                .IsUnique();

        }
    }
}
