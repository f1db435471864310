/*
 * Maps ClientVendor to its table and wires four optional address references, a shipping and a
 * billing address for each of the vendor and client sides. Each reference uses its own foreign key
 * property, and WithMany() is called with no argument, so the address type has no collection that
 * points back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class ClientVendorMap : IEntityTypeConfiguration<ClientVendor>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ClientVendor> builder)
        {
            // Columns not named below follow EF Core conventions.
            builder.ToTable("ClientVendor");
            //----------------------------------------------------------
            // Navigation properties
            builder.HasOne(c => c.VendorShippingAddress)
                .WithMany()
                .HasForeignKey(c => c.VendorShippingAddressId)
                .OnDelete(DeleteBehavior.SetNull);

            // Like the shipping link above, this uses SetNull, so deleting an address clears the
            // matching id on loaded ClientVendor rows instead of deleting them.
            builder.HasOne(c => c.VendorBillingAddress)
                .WithMany()
                .HasForeignKey(c => c.VendorBillingAddressId)
                .OnDelete(DeleteBehavior.SetNull);

            // The client-side pair repeats the vendor pattern, which lets one ClientVendor point
            // to up to four different address rows.
            builder.HasOne(c => c.ClientShippingAddress)
                .WithMany()
                .HasForeignKey(c => c.ClientShippingAddressId)
                .OnDelete(DeleteBehavior.SetNull);

            // Changing this to Cascade would make removing an address delete the ClientVendor rows
            // that use it as their client billing address.
            builder.HasOne(c => c.ClientBillingAddress)
                .WithMany()
                .HasForeignKey(c => c.ClientBillingAddressId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
