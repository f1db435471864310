/*
 * Maps AssetServiceRecord to its table and makes each record a dependent of one asset through
 * AssetId, listed on the asset as AssetServiceRecords.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class AssetServiceRecordMap.
    /// </summary>
    public class AssetServiceRecordMap : IEntityTypeConfiguration<AssetServiceRecord>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<AssetServiceRecord> builder)
        {
            builder.ToTable("AssetServiceRecord");

            // With cascade delete, removing an asset removes its service records, and
            // ToolServiceRecordMap carries that on to the tool service records linked to them.
            builder
                .HasOne(assetServiceRecord => assetServiceRecord.Asset)
                .WithMany(asset => asset.AssetServiceRecords)
                .HasForeignKey(assetServiceRecord => assetServiceRecord.AssetId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
