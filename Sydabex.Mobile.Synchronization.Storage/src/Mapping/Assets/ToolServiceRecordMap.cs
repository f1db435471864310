/*
 * Maps ToolServiceRecord as a dependent of two parents, an asset service record and a tool. Each
 * parent has its own foreign key and an inverse ToolServiceRecords collection, and both
 * relationships cascade on delete.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class ToolServiceRecordMap.
    /// </summary>
    public class ToolServiceRecordMap : IEntityTypeConfiguration<ToolServiceRecord>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ToolServiceRecord> builder)
        {
            builder.ToTable("ToolServiceRecord");

            // Deleting an asset service record removes its tool service records, and since
            // AssetServiceRecordMap cascades from Asset, an asset delete reaches these rows this
            // way.
            builder
                .HasOne(toolServiceRecord => toolServiceRecord.AssetServiceRecord)
                .WithMany(assetServiceRecord => assetServiceRecord.ToolServiceRecords)
                .HasForeignKey(toolServiceRecord => toolServiceRecord.AssetServiceRecordId)
                .OnDelete(DeleteBehavior.Cascade);

            // A second cascade path arrives through the tool: Asset to Tool in ToolMap, then Tool
            // to these rows, so one asset delete reaches them by two routes.
            builder
                .HasOne(toolServiceRecord => toolServiceRecord.Tool)
                .WithMany(assetServiceRecord => assetServiceRecord.ToolServiceRecords)
                .HasForeignKey(toolServiceRecord => toolServiceRecord.ToolId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
