/*
 * Maps AssetAttribute rows, each attaching one Attribute to one Asset, to a single table with a
 * key generated on insert. A unique composite index allows at most one row per asset and attribute
 * pair. Deleting either parent cascades to its rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets;

public class AssetAttributeMap : IEntityTypeConfiguration<AssetAttribute>
{
    public void Configure(EntityTypeBuilder<AssetAttribute> builder)
    {
        builder.ToTable("AssetAttribute");

        builder.HasKey(assetAttribute => assetAttribute.Id);
        builder.Property(b => b.Id).ValueGeneratedOnAdd();

        // Saving a second row with the same AssetId and AttributeId fails at the database with a
        // unique constraint violation, not in EF Core's change tracker.
        builder.HasIndex(assetAttribute => new
        {
            assetAttribute.AssetId,
            assetAttribute.AttributeId
        }).IsUnique();

        builder.HasOne(assetAttribute => assetAttribute.Attribute)
            .WithMany(attribute => attribute.AssetAttributes)
            .HasForeignKey(assetAttribute => assetAttribute.AttributeId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.HasOne(assetAttribute => assetAttribute.Asset)
            .WithMany(asset => asset.AssetAttributes)
            .HasForeignKey(assetAttribute => assetAttribute.AssetId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
