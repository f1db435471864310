/*
 * Maps AssetSystemComponent as a link between two assets, one playing the system and one the
 * component.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Assets;

namespace ServiceOrder.Storage.Mapping.Assets
{
    public class AssetSystemComponentMap : IEntityTypeConfiguration<AssetSystemComponent>
    {

        #region IEntityTypeConfiguration<AssetSystemComponent> Members

        public void Configure(EntityTypeBuilder<AssetSystemComponent> builder)
        {
            builder.ToTable("AssetSystemComponent");

            // Only the component side has an inverse navigation: an asset's AssetSystemComponents
            // lists the rows where that asset is the component. Deleting that asset sets
            // AssetComponentId to null.
            builder.HasOne<Asset>(s => s.AssetComponent)
                    .WithMany(asset => asset.AssetSystemComponents)
                    .HasForeignKey(s => s.AssetComponentId)
                    .OnDelete(DeleteBehavior.SetNull);

            // The system side has no inverse collection. Deleting the system asset sets
            // AssetSystemId to null, so the row remains.
            builder.HasOne<Asset>(s => s.AssetSystem)
                    .WithMany()
                    .HasForeignKey(s => s.AssetSystemId)
                    .OnDelete(DeleteBehavior.SetNull);
        }

        #endregion
    }
}
