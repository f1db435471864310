/*
 * Maps AssetSystemComponent as a link row with two optional relationships, one through
 * AssetSystemId and one through AssetComponentId. Each is paired with its own inverse collection,
 * so the two foreign keys are kept apart.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class AssetSystemComponentMap.
    /// </summary>
    public class AssetSystemComponentMap : IEntityTypeConfiguration<AssetSystemComponent>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<AssetSystemComponent> builder)
        {
            builder.ToTable("AssetSystemComponent");

            // SetNull keeps the link row when its AssetSystem principal is deleted and clears
            // AssetSystemId instead, so this foreign key has to accept null.
            builder
                .HasOne(assetSystemComponent => assetSystemComponent.AssetSystem)
                .WithMany(asset => asset.AssetSystems)
                .HasForeignKey(assetSystemComponent => assetSystemComponent.AssetSystemId)
                .OnDelete(DeleteBehavior.SetNull);

            // The component side follows the same rule: deleting the AssetComponent principal
            // nulls AssetComponentId and the row stays.
            builder
                .HasOne(assetSystemComponent => assetSystemComponent.AssetComponent)
                .WithMany(asset => asset.AssetSystemComponents)
                .HasForeignKey(assetSystemComponent => assetSystemComponent.AssetComponentId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
