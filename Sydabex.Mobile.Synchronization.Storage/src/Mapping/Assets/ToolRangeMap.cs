/*
 * Maps ToolRange to its table and ties each range to one tool through ToolId, listed on the tool
 * as ToolRanges.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class ToolRangeMap.
    /// </summary>
    public class ToolRangeMap : IEntityTypeConfiguration<ToolRange>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ToolRange> builder)
        {
            builder.ToTable("ToolRange");

            // Cascade delete removes a tool's ranges with the tool, so deleting an asset or a tool
            // type, which both cascade to tools in ToolMap, also removes these rows.
            builder
                .HasOne(toolRange => toolRange.Tool)
                .WithMany(tool => tool.ToolRanges)
                .HasForeignKey(toolRange => toolRange.ToolId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
