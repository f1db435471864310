/*
 * Maps MeasurementPointToolRange, which joins a measurement point to a tool range and stores
 * decimal figures for that pairing. Each decimal column gets a fixed precision and scale, and
 * deleting either the point or the tool range deletes the joining row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Measurements;

namespace Sydabex.Data.Mappings.Measurements
{
    public class MeasurementPointToolRangeMap : IEntityTypeConfiguration<MeasurementPointToolRange>
    {
        public void Configure(EntityTypeBuilder<MeasurementPointToolRange> builder)
        {
            builder.ToTable("MeasurementPointToolRange");
            builder.HasKey(item => item.Id);

            builder.Property(item => item.Id).ValueGeneratedOnAdd();


            // Precision 18 with scale 9 leaves 9 digits before the decimal point, so values up to
            // 999,999,999.999999999 fit and larger ones cannot be stored.
            builder.Property(item => item.ToolRangeMin).HasPrecision(18, 9);
            builder.Property(item => item.ToolRangeMax).HasPrecision(18, 9);

            // Precision 21 with scale 9 allows 12 integer digits; for example 123456789012.5 fits
            // in these columns but not in the 18,9 ones.
            builder.Property(item => item.ToolResolution).HasPrecision(21, 9);
            builder.Property(item => item.ToolUncertainty).HasPrecision(18, 9);

            builder.Property(p => p.ToolToleranceMin).HasPrecision(21, 9);
            builder.Property(p => p.ToolToleranceMax).HasPrecision(21, 9);
            builder.Property(p => p.ToolPrecision).HasPrecision(21, 9);
            builder.Property(p => p.ToolResolutionCount).HasPrecision(21, 9);

            // WithMany() with no navigation means ToolRange keeps no collection of these rows, yet
            // deleting a tool range still cascades to them.
            builder.HasOne<ToolRange>(mp => mp.ToolRange).WithMany().HasForeignKey(mp => mp.ToolRangeId)
                .OnDelete(DeleteBehavior.Cascade);
            builder.HasOne<MeasurementPoint>(st => st.MeasurementPoint).WithMany(st => st.MeasurementPointToolRanges)
                .HasForeignKey(st => st.MeasurementPointId).OnDelete(DeleteBehavior.Cascade);
        }
    }
}
