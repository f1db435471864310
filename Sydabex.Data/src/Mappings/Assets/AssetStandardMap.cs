/*
 * Maps AssetStandard, the link between an asset and a standard. It has its own generated Id rather
 * than a composite key. No unique index is set on the pair, so the same asset and standard can be
 * linked more than once. Deleting either side removes its links.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Standards;

namespace Sydabex.Data.Mappings.Assets
{
    public class AssetStandardMap : IEntityTypeConfiguration<AssetStandard>
    {
        public void Configure(EntityTypeBuilder<AssetStandard> builder)
        {
            builder.ToTable("AssetStandard");
            builder.HasKey(assetStandard => assetStandard.Id);

            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();

            builder.HasOne(assetStandard => assetStandard.Asset)
                .WithMany(asset => asset.AssetStandards)
                .HasForeignKey(assetStandard => assetStandard.AssetId)
                .OnDelete(DeleteBehavior.Cascade);

            // Cascading from Standard means that deleting a standard removes its links to assets,
            // but not the assets themselves.
            builder.HasOne(assetStandard => assetStandard.Standard)
                .WithMany(standard => standard.AssetStandards)
                .HasForeignKey(assetStandard => assetStandard.StandardId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
