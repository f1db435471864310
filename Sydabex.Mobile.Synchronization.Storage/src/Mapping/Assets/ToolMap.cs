/*
 * Maps Tool to its table with three parent relationships. The owning asset and the tool type both
 * cascade on delete, while the uncertainty budget is only cleared. Tool is in turn the parent that
 * the attribute, range and service record maps cascade from.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class ToolMap.
    /// </summary>
    public class ToolMap : IEntityTypeConfiguration<Tool>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Tool> builder)
        {
            builder.ToTable("Tool");

            builder
                .HasOne(item => item.Asset)
                .WithMany(item => item.Tools)
                .HasForeignKey(item => item.AssetId)
                .OnDelete(DeleteBehavior.Cascade);

            // Deleting a tool type deletes every tool of that type, and with them their
            // attributes, ranges and tool service records.
            builder
                .HasOne(tool => tool.ToolType)
                .WithMany(toolType => toolType.Tools)
                .HasForeignKey(tool => tool.ToolTypeId)
                .OnDelete(DeleteBehavior.Cascade);

            // SetNull leaves the tool in place with UncertaintyBudgetId cleared when its budget is
            // deleted, so that key has to be nullable.
            builder
                .HasOne(tool => tool.UncertaintyBudget)
                .WithMany(uncertaintyBudget => uncertaintyBudget.Tools)
                .HasForeignKey(tool => tool.UncertaintyBudgetId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
