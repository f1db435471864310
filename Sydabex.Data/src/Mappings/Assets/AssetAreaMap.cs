/*
 * Maps the AssetArea link entity to its own table with a key generated on insert. Each row joins
 * one Area to one Asset, and deleting either parent removes its AssetArea rows along with it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets;

public class AssetAreaMap : IEntityTypeConfiguration<AssetArea>
{
    public void Configure(EntityTypeBuilder<AssetArea> builder)
    {
        builder.ToTable("AssetArea");

        builder.HasKey(assetArea => assetArea.Id);
        builder.Property(b => b.Id).ValueGeneratedOnAdd();

        builder.HasOne(assetArea => assetArea.Area)
            .WithMany(area => area.AssetAreas)
            .HasForeignKey(assetArea => assetArea.AreaId)
            .OnDelete(DeleteBehavior.Cascade);

        // Both foreign keys cascade, so a row lives only as long as both its Area and its Asset.
        // Each parent reaches these rows through its own AssetAreas collection.
        builder.HasOne(assetArea => assetArea.Asset)
            .WithMany(asset => asset.AssetAreas)
            .HasForeignKey(assetArea => assetArea.AssetId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
