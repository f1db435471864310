/*
 * Maps ToolRangeAttribute to its own table with a database-generated Id and two required-by-key
 * links, one to an Attribute and one to a ToolRange. Each of them owns many tool range attributes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets
{
    public class ToolRangeAttributeMap : IEntityTypeConfiguration<ToolRangeAttribute>
    {
        public void Configure(EntityTypeBuilder<ToolRangeAttribute> builder)
        {
            builder.ToTable("ToolRangeAttribute");

            builder.HasKey(assetArea => assetArea.Id);

            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Restrict makes the database refuse deleting an Attribute or a ToolRange that still
            // has tool range attributes, instead of removing them too; callers must delete these
            // rows first.
            builder.HasOne(item => item.Attribute)
                .WithMany(item => item.ToolRangeAttributes)
                .HasForeignKey(item => item.AttributeId)
                .OnDelete(DeleteBehavior.Restrict);

            // ToolRangeId - ToolRange (1 - N)
            builder.HasOne(item => item.ToolRange)
                .WithMany(item => item.ToolRangeAttributes)
                .HasForeignKey(item => item.ToolRangeId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
