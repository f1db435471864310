/*
 * Maps Company to its table and links it to a shipping address and a billing address, each through
 * its own id property. The address side has no collection pointing back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class CompanyMap : IEntityTypeConfiguration<Company>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Company> builder)
        {
            // Conventions handle the key and the columns not configured below.
            builder.ToTable("Company");

            //----------------------------------------------------------
            // Navigation properties
            builder.HasOne(item => item.ShippingAddress)
                .WithMany()
                .HasForeignKey(item => item.ShippingAddressId)
                .OnDelete(DeleteBehavior.Cascade);

            // Unlike the SetNull links in ClientVendorMap, both links here cascade: deleting an
            // address row also deletes every Company whose ShippingAddressId or BillingAddressId
            // refers to it.
            builder.HasOne(item => item.BillingAddress)
                .WithMany()
                .HasForeignKey(item => item.BillingAddressId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
