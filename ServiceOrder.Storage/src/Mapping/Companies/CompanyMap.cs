/*
 * Configures the Company table, leaving IsLocallyAdded unmapped and linking each company to a
 * shipping and a billing address. Deleting an address clears the matching key rather than removing
 * the company.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Companies;

namespace ServiceOrder.Storage.Mapping.Companies
{
    public class CompanyMap : IEntityTypeConfiguration<Company>
    {
        public void Configure(EntityTypeBuilder<Company> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable($"{typeof(Company).Name}");


            // The two separate keys, ShippingAddressId and BillingAddressId, can point at the same
            // Address row or at different ones.
            builder.HasOne(item => item.ShippingAddress)
                .WithMany()
                .HasForeignKey(item => item.ShippingAddressId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(item => item.BillingAddress)
                .WithMany()
                .HasForeignKey(item => item.BillingAddressId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
