/*
 * Maps asset vendors to the AssetVendor table with a generated Id. Each vendor belongs to one
 * asset and is deleted with it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets
{
    public class AssetVendorMap : IEntityTypeConfiguration<AssetVendor>
    {
        public void Configure(EntityTypeBuilder<AssetVendor> builder)
        {
            builder.ToTable("AssetVendor");
            builder.HasKey(assetVendor => assetVendor.Id);

            // DataVersion is a row version, so it serves as a concurrency token. An update or
            // delete whose stored version has changed since the row was read affects no rows, and
            // EF Core throws DbUpdateConcurrencyException.
            builder.Property(item => item.DataVersion).IsRowVersion();

            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();

            builder.HasOne(assetVendor => assetVendor.Asset)
                .WithMany(asset => asset.AssetVendors)
                .HasForeignKey(assetVendor => assetVendor.AssetId)
                .OnDelete(DeleteBehavior.Cascade);            
        }
    }
}
