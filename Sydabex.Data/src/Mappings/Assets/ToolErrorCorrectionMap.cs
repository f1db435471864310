/*
 * Maps ToolErrorCorrection rows, each owned by a ToolRange that cascades its deletes to them, and
 * indexes the Input column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets
{
    public class ToolErrorCorrectionMap : IEntityTypeConfiguration<ToolErrorCorrection>
    {
        public void Configure(EntityTypeBuilder<ToolErrorCorrection> builder)
        {
            builder.ToTable("ToolErrorCorrection");

            builder.HasKey(toolErrorCorrection => toolErrorCorrection.Id);
            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();

            builder.HasOne(toolErrorCorrection => toolErrorCorrection.ToolRange)
                .WithMany(toolRange => toolRange.ToolErrorCorrections)
                .HasForeignKey(toolErrorCorrection => toolErrorCorrection.ToolRangeId)
                .OnDelete(DeleteBehavior.Cascade);

            // IX_Input is not unique, so a range can hold several corrections with the same input
            // value.
            builder.HasIndex(toolErrorCorrection => toolErrorCorrection.Input)
                .HasName("IX_Input");
        }
    }
}
