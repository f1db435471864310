/*
 * Configures the MeasurementPointToolRange table, whose rows join a MeasurementPoint to a
 * ToolRange. A row is deleted when either the point or the range is deleted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Measurements;

public class MeasurementPointToolRangeMap : IEntityTypeConfiguration<MeasurementPointToolRange>
{
    public void Configure(EntityTypeBuilder<MeasurementPointToolRange> builder)
    {
        // Table Name
        _ = builder.ToTable("MeasurementPointToolRange");

        // ToolRange gets no inverse collection, so ranges do not list the points linked to them.
        _ = builder.HasOne(typeof(ToolRange), "ToolRange")
            .WithMany()
            .HasForeignKey(nameof(MeasurementPointToolRange.ToolRangeId))
            .OnDelete(DeleteBehavior.Cascade);

        // On the point side the rows are exposed as MeasurementPoint.MeasurementPointToolRanges.
        _ = builder.HasOne(typeof(MeasurementPoint), "MeasurementPoint")
            .WithMany(nameof(MeasurementPoint.MeasurementPointToolRanges))
            .HasForeignKey(nameof(MeasurementPointToolRange.MeasurementPointId))
            .OnDelete(DeleteBehavior.Cascade);
    }
}
