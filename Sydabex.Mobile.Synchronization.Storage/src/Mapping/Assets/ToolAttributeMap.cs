/*
 * Maps ToolAttribute to its table and hangs each attribute off one tool through ToolId, with the
 * tool holding the ToolAttributes collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class ToolAttributeMap.
    /// </summary>
    public class ToolAttributeMap : IEntityTypeConfiguration<ToolAttribute>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ToolAttribute> builder)
        {
            builder.ToTable("ToolAttribute");

            // Cascade delete removes a tool's attributes along with the tool, and since ToolMap
            // cascades from Asset to Tool, deleting an asset reaches these rows as well.
            builder
                .HasOne(toolAttribute => toolAttribute.Tool)
                .WithMany(tool => tool.ToolAttributes)
                .HasForeignKey(toolAttribute => toolAttribute.ToolId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
