/*
 * Maps sites to the Site table. Each site has a required name of up to 200 characters with a
 * non-unique index, belongs to a company, and has two optional address links that are cleared
 * rather than cascaded when the address is deleted.
 */
using Sydabex.Entities.Sites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Standards;

namespace Sydabex.Data.Mappings.Sites
{
    public class SiteMap : IEntityTypeConfiguration<Site>
    {
        public void Configure(EntityTypeBuilder<Site> builder)
        {
            builder.ToTable("Site");

            builder.HasKey(s => s.Id);

            builder.Property(s => s.Id)
                   .ValueGeneratedOnAdd();

            builder.Property(s => s.SiteName)
                   .HasMaxLength(200)
                   .IsRequired();

            // Deleting a company deletes its sites, and through their own mappings their
            // environments and stations as well.
            builder.HasOne(s => s.Company)
                   .WithMany(c => c.Sites)
                   .HasForeignKey(s => s.CompanyId)
                   .OnDelete(DeleteBehavior.Cascade);

            // Relaciones con Address: no se pueden hacer cascade
            builder.HasOne(s => s.BillingAddress)
                   .WithMany()
                   .HasForeignKey(s => s.BillingAddressId)
                   .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(s => s.ShippingAddress)
                   .WithMany()
                   .HasForeignKey(s => s.ShippingAddressId)
                   .OnDelete(DeleteBehavior.SetNull);

            // The index is not unique, so two sites may share a name.
            builder.HasIndex(item => item.SiteName);

        }
    }
}
