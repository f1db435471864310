/*
 * Maps AssetSystemComponent, which relates an AssetSystem to an AssetComponent through two foreign
 * keys and a generated Id. Both relationships cascade, so deleting either end removes the link
 * row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets
{
    public class AssetSystemComponentMap : IEntityTypeConfiguration<AssetSystemComponent>
    {
        public void Configure(EntityTypeBuilder<AssetSystemComponent> builder)
        {
            builder.ToTable("AssetSystemComponent");
            builder.HasKey(assetSystemComponent => assetSystemComponent.Id);

            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();

            // This link appears in the AssetSystem side's AssetSystems collection.
            builder.HasOne(assetSystemComponent => assetSystemComponent.AssetSystem)
                .WithMany(asset => asset.AssetSystems)
                .HasForeignKey(assetSystemComponent => assetSystemComponent.AssetSystemId)
                .OnDelete(DeleteBehavior.Cascade);

            // The same row also appears in the component side's AssetSystemComponents collection.
            builder.HasOne(assetSystemComponent => assetSystemComponent.AssetComponent)
                .WithMany(asset => asset.AssetSystemComponents)
                .HasForeignKey(assetSystemComponent => assetSystemComponent.AssetComponentId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
