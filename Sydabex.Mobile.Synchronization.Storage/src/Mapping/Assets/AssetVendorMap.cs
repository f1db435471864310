/*
 * Maps AssetVendor to its table and makes each entry depend on one asset through AssetId, listed
 * on the asset as AssetVendors.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class AssetVendorMap.
    /// </summary>
    public class AssetVendorMap : IEntityTypeConfiguration<AssetVendor>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<AssetVendor> builder)
        {
            builder.ToTable("AssetVendor");

            // Cascade delete means removing an asset also removes its vendor rows, rather than
            // leaving them pointing at an asset that no longer exists.
            builder
                .HasOne(assetVendor => assetVendor.Asset)
                .WithMany(asset => asset.AssetVendors)
                .HasForeignKey(assetVendor => assetVendor.AssetId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
