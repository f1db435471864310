/*
 * Maps ToolRange to its table: generated Id, links to a Parameter and a Tool that each own many
 * ranges, 100-character title and subtitle, and 18-digit decimals with six places for range
 * bounds, resolution, uncertainty, drift, uniformity and stability. A value like 12.3456789 is
 * thus stored rounded to six places. An owned Tolerance value is flattened into columns of the
 * same table. Deleting a Parameter or Tool that still has ranges is refused rather than cascaded.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Database.Extensions;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets
{
    public class ToolRangeMap : IEntityTypeConfiguration<ToolRange>
    {
        public void Configure(EntityTypeBuilder<ToolRange> builder)
        {
            builder.ToTable("ToolRange");

            builder.HasKey(toolRange => toolRange.Id);

            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // ParameterId - Parameter (1 - N)
            builder.HasOne(toolRange => toolRange.Parameter)
                .WithMany(parameter => parameter.ToolRanges)
                .HasForeignKey(toolRange => toolRange.ParameterId)
                .OnDelete(DeleteBehavior.Restrict);

            // ToolId - Tool (1 - N)
            builder.HasOne(toolRange => toolRange.Tool)
                .WithMany(tool => tool.ToolRanges)
                .HasForeignKey(toolRange => toolRange.ToolId)
                .OnDelete(DeleteBehavior.Restrict);

            // RangeTitle
            builder.Property(item => item.RangeTitle).HasMaxLength(100);

            // RangeSubtitle
            builder.Property(item => item.RangeSubtitle).HasMaxLength(100);

            // RangeMin
            builder.Property(item => item.RangeMin).HasPrecision(18, 6);

            // RangeMax
            builder.Property(item => item.RangeMax).HasPrecision(18, 6);

            // Tolerance
            builder.OwnsOne<Tolerance>(item => item.Tolerance, mpt =>
            {
                // Without these explicit names Entity Framework would name owned columns after the
                // navigation and property, such as Tolerance_Minimum; these names fix the columns
                // the table must have.
                mpt.Property(p => p.Minimum).HasColumnName("ToleranceMin");
                mpt.Property(p => p.Maximum).HasColumnName("ToleranceMax");
                // Precision and ResolutionCount keep the bare property names, with no tolerance
                // prefix, so no other ToolRange property may map to these column names.
                mpt.Property(p => p.Precision).HasColumnName("Precision");
                mpt.Property(p => p.ResolutionCount).HasColumnName("ResolutionCount");
            });

            // Resolution
            builder.Property(item => item.Resolution).HasPrecision(18, 6);

            // Uncertainty
            builder.Property(item => item.Uncertainty).HasPrecision(18, 6);

            // Drift
            builder.Property(item => item.Drift).HasPrecision(18, 6);

            // Uniformity
            builder.Property(item => item.Uniformity).HasPrecision(18, 6);

            // Stability
            builder.Property(item => item.Stability).HasPrecision(18, 6);
        }
    }
}
