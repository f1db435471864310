/*
 * Configures the ClientVendor table, a record pairing a client company with a vendor company and
 * holding shipping and billing addresses for each side. Five properties stay unmapped. All six
 * navigations use SetNull and have no back-collections, so deleting a company or address clears
 * the matching key while the vendor record survives.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Clients;

namespace ServiceOrder.Storage.Mapping.Clients
{
    internal class ClientVendorMap : IEntityTypeConfiguration<ClientVendor>
    {
        public void Configure(EntityTypeBuilder<ClientVendor> builder)
        {
            builder.ToTable($"{typeof(ClientVendor).Name}");

            // These five values exist only on the object: they are neither stored nor loaded, so
            // anything set here is lost once the entity is read again from the database.
            builder.Ignore(item => item.ClientLegacyId);
            builder.Ignore(item => item.CreatedOnUtc);
            builder.Ignore(item => item.UpdatedOnUtc);
            builder.Ignore(item => item.VendorStatus);
            builder.Ignore(item => item.IsLocallyAdded);


            // Company is the principal for both VendorCompany and ClientCompany, and the two
            // separate foreign keys keep these as two distinct relationships.
            builder.HasOne(item => item.VendorCompany)
                .WithMany()
                .HasForeignKey(item => item.VendorCompanyId)
                .OnDelete(DeleteBehavior.SetNull);


            builder.HasOne(item => item.ClientCompany)
                .WithMany()
                .HasForeignKey(item => item.ClientCompanyId)
                .OnDelete(DeleteBehavior.SetNull);


            // The four address links share this shape; with no inverse navigation, Address needs
            // no knowledge of which vendor records reference it.
            builder.HasOne(item => item.VendorShippingAddress)
                .WithMany()
                .HasForeignKey(item => item.VendorShippingAddressId)
                .OnDelete(DeleteBehavior.SetNull);


            builder.HasOne(item => item.VendorBillingAddress)
                .WithMany()
                .HasForeignKey(item => item.VendorBillingAddressId)
                .OnDelete(DeleteBehavior.SetNull);


            builder.HasOne(item => item.ClientShippingAddress)
                .WithMany()
                .HasForeignKey(item => item.ClientShippingAddressId)
                .OnDelete(DeleteBehavior.SetNull);


            builder.HasOne(item => item.ClientBillingAddress)
                .WithMany()
                .HasForeignKey(item => item.ClientBillingAddressId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
