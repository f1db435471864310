/*
 * Maps ClientVendorSite, which pairs a vendor site with a client site, and deleting either site
 * deletes the pairing. Neither site has a navigation back to these rows, because both relations
 * use WithMany() without a collection. A non-unique composite index on CreatedOnUtc then
 * UpdatedOnUtc serves queries that filter or sort by creation time, optionally narrowed by update
 * time.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class ClientVendorSiteMap : IEntityTypeConfiguration<ClientVendorSite>
    {
        public void Configure(EntityTypeBuilder<ClientVendorSite> builder)
        {
            // Table
            builder.ToTable("ClientVendorSite");

            // Primary Key
            builder.HasKey(g => g.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            //Relations

            // ClientVendorSite has one VendorSite
            builder.HasOne(item => item.VendorSite)
                .WithMany()
                .HasForeignKey(item => item.VendorSiteId)
                .OnDelete(DeleteBehavior.Cascade);

            // ClientVendorSite has one ClientSite
            builder.HasOne(item => item.ClientSite)
                .WithMany()
                .HasForeignKey(item => item.ClientSiteId)
                .OnDelete(DeleteBehavior.Cascade);


            // indices

            builder.HasIndex(item => new
            {
                item.CreatedOnUtc,
                item.UpdatedOnUtc
            }).HasName("IX_Created_Updated_OnUtc");

        }
    }
}
