/*
 * Configures the MeasurementPoint table and makes each point a child of a MeasurementSet through
 * MeasurementSetId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Measurements;

public class MeasurementPointMap : IEntityTypeConfiguration<MeasurementPoint>
{
    public void Configure(EntityTypeBuilder<MeasurementPoint> builder)
    {
        // Table Name
        _ = builder.ToTable("MeasurementPoint");

        // Deleting a set deletes its points, which cascades on to their measurements, fields and
        // tool ranges.
        _ = builder.HasOne(typeof(MeasurementSet), "MeasurementSet")
            .WithMany(nameof(MeasurementSet.MeasurementPoints))
            .HasForeignKey(nameof(MeasurementPoint.MeasurementSetId))
            .OnDelete(DeleteBehavior.Cascade);
    }
}
