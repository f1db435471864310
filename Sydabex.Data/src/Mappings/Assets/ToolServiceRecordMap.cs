/*
 * Maps ToolServiceRecord to its table with a database-generated Id, linking each record to one
 * asset service record and one tool. Either parent may own many tool service records, and deleting
 * one that still has them is refused rather than cascaded.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets
{
    public class ToolServiceRecordMap : IEntityTypeConfiguration<ToolServiceRecord>
    {
        public void Configure(EntityTypeBuilder<ToolServiceRecord> builder)
        {
            builder.ToTable("ToolServiceRecord");

            builder.HasKey(toolServiceRecord => toolServiceRecord.Id);

            // The Id comes from the database on insert, so new records are added without one and
            // must be saved before their Id is used elsewhere.
            builder.Property(toolServiceRecord => toolServiceRecord.Id).ValueGeneratedOnAdd();

            // AssetServiceRecordId - AssetServiceRecord (1 - N)
            builder.HasOne(toolServiceRecord => toolServiceRecord.AssetServiceRecord)
                .WithMany(toolServiceRecord => toolServiceRecord.ToolServiceRecords)
                .HasForeignKey(toolServiceRecord => toolServiceRecord.AssetServiceRecordId)
                .OnDelete(DeleteBehavior.Restrict);

            // ToolId - Tool (1 - N)
            builder.HasOne(toolServiceRecord => toolServiceRecord.Tool)
                .WithMany(toolServiceRecord => toolServiceRecord.ToolServiceRecords)
                .HasForeignKey(toolServiceRecord => toolServiceRecord.ToolId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
