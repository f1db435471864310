/*
 * Maps Tool to the Tool table with a generated Id. Each tool belongs to a tool type and an asset,
 * and it may reference an uncertainty budget. Deleting the type or the asset removes the tool,
 * while deleting the budget only clears the tool's reference to it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Sites;

namespace Sydabex.Data.Mappings.Assets
{
    public class ToolMap : IEntityTypeConfiguration<Tool>
    {
        public void Configure(EntityTypeBuilder<Tool> builder)
        {
            builder.ToTable("Tool");

            builder.HasKey(tool => tool.Id);
            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();

            builder.HasOne(tool => tool.ToolType)
                .WithMany(toolType => toolType.Tools)
                .HasForeignKey(tool => tool.ToolTypeId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(tool => tool.Asset)
                .WithMany(asset => asset.Tools)
                .HasForeignKey(tool => tool.AssetId)
                .OnDelete(DeleteBehavior.Cascade);

            // SetNull keeps the tool when its uncertainty budget is deleted and sets
            // UncertaintyBudgetId to null, so that column must be nullable.
            builder.HasOne(tool => tool.UncertaintyBudget)
                .WithMany(uncertaintyBudget => uncertaintyBudget.Tools)
                .HasForeignKey(tool => tool.UncertaintyBudgetId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
