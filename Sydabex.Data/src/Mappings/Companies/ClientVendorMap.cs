/*
 * Configures ClientVendor, the row that joins a vendor company to a client company and carries its
 * own addresses, currency and sticker colours. Deleting either company or the currency deletes the
 * row, while deleting any of its four addresses only clears that address id. A unique index keeps
 * one row per client and vendor pair. ClientAccountNumberText is indexed for lookups.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class ClientVendorMap : IEntityTypeConfiguration<ClientVendor>
    {
        /// <summary>
        /// The inverse collections cross over: a company's Clients holds the rows where it is the
        /// vendor, and its Vendors holds the rows where it is the client.
        /// </summary>
        public void Configure(EntityTypeBuilder<ClientVendor> builder)
        {
            // Table
            builder.ToTable("ClientVendor");

            // Primary Key
            builder.HasKey(s => s.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Each of the three sticker colour columns is capped at six characters.
            builder.Property(item => item.AssetsStickerColor)
                .HasMaxLength(6);

            builder.Property(item => item.OrdersStickerColor)
                .HasMaxLength(6);

            builder.Property(item => item.AccountStickerColor)
                .HasMaxLength(6);


            // Indices

            builder.HasIndex(item => item.ClientAccountNumberText);


            // Relations

            #region Address Client/Vendor

            // ClientVendor has one VendorShippingAddress
            builder.HasOne(c => c.VendorShippingAddress)
                .WithMany()
                .HasForeignKey(c => c.VendorShippingAddressId)
                .OnDelete(DeleteBehavior.SetNull);

            // ClientVendor has one VendorBillingAddress
            builder.HasOne(c => c.VendorBillingAddress)
                .WithMany()
                .HasForeignKey(c => c.VendorBillingAddressId)
                .OnDelete(DeleteBehavior.SetNull);

            // ClientVendor has one ClientShippingAddress
            builder.HasOne(c => c.ClientShippingAddress)
                .WithMany()
                .HasForeignKey(c => c.ClientShippingAddressId)
                .OnDelete(DeleteBehavior.SetNull);

            // ClientVendor has one ClientBillingAddress
            builder.HasOne(c => c.ClientBillingAddress)
                .WithMany()
                .HasForeignKey(c => c.ClientBillingAddressId)
                .OnDelete(DeleteBehavior.SetNull);

            #endregion

            #region Company

            // ClientVendor has one Vendor
            builder.HasOne(c => c.VendorCompany)
                .WithMany(item => item.Clients)
                .HasForeignKey(c => c.VendorCompanyId)
                .OnDelete(DeleteBehavior.Cascade);

            // ClientVendor has one Client
            builder.HasOne(c => c.ClientCompany)
                .WithMany(item => item.Vendors)
                .HasForeignKey(c => c.ClientCompanyId)
                .OnDelete(DeleteBehavior.Cascade);

            #endregion

            #region Currency

            // Currency cascades too, so removing a currency deletes every ClientVendor row that
            // uses it, along with anything that cascades from those rows.
            builder.HasOne(item => item.Currency)
                .WithMany(item => item.ClientsVendors)
                .HasForeignKey(item => item.CurrencyId)
                .OnDelete(DeleteBehavior.Cascade);

            #endregion

            // The pair is ordered, so client A with vendor B and client B with vendor A are
            // different keys and both may exist. A second row for the same client and vendor fails
            // the insert.
            builder.HasIndex(item => new
            {
                item.ClientCompanyId,
                item.VendorCompanyId
            }).IsUnique()
                .HasName("IX_UniqueClientVendor");

        }
    }
}
