/*
 * Configures how EF Core stores AssetVendor. It maps the entity to the AssetVendor table and
 * leaves out its creation timestamp. It also defines its links to a vendor site, an asset and a
 * client vendor, each with its own delete rule.
 */
using MeasurementCommon.Domain.Models.Assets;
using MeasurementCommon.Domain.Models.Clients;
using MeasurementCommon.Domain.Models.Companies;
 using Microsoft.EntityFrameworkCore;
 using Microsoft.EntityFrameworkCore.Metadata.Builders;
 
namespace Measurement.Storage.Mapping.Assets
{
    internal class AssetVendorMap : IEntityTypeConfiguration<AssetVendor>
    {
        public void Configure(EntityTypeBuilder<AssetVendor> builder)
        {
            builder.ToTable("AssetVendor");
            // CreatedOnUtc gets no column, so it is never read from or written to the table.
            builder.Ignore(item => item.CreatedOnUtc);
            
            // Deleting a vendor site keeps its asset-vendor rows and only nulls their
            // VendorSiteId. This requires that column to be nullable.
            builder
                .HasOne(av => av.VendorSite)
                .WithMany(v => v.AssetVendors)
                .HasForeignKey(av => av.VendorSiteId)
                .OnDelete(DeleteBehavior.SetNull);

            // Deleting an asset also deletes every AssetVendor row that points to it.
            builder
                .HasOne(av => av.Asset)
                .WithMany(a => a.AssetVendors)
                .HasForeignKey(av => av.AssetId)
                .OnDelete(DeleteBehavior.Cascade);
            
            // Deleting a client vendor likewise removes its AssetVendor rows.
            builder
                .HasOne(av => av.ClientVendor)
                .WithMany(cv => cv.AssetVendors)
                .HasForeignKey(av => av.ClientVendorId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
