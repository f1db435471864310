/*
 * Maps MeasurementPointTolerance: each tolerance belongs to exactly one MeasurementPoint, whose
 * key must be set before saving, and it is deleted along with that point.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Measurements;
using Sydabex.Database.Extensions;

namespace Sydabex.Data.Mappings.Measurements;

public class MeasurementPointToleranceMap : IEntityTypeConfiguration<MeasurementPointTolerance>
{
    public void Configure(EntityTypeBuilder<MeasurementPointTolerance> builder)
    {
        builder.ToTable("MeasurementPointTolerance");
        builder.HasKey(s => s.Id);
        builder.Property(s => s.Id).ValueGeneratedOnAdd();
        builder.Property(st => st.AccuracyClass).HasMaxLength(100);
        // These four Property calls add no settings, so the columns keep EF Core's default type
        // mapping, unlike the explicit decimal precision used in the other maps.
        builder.Property(p => p.Minimum);
        builder.Property(p => p.Maximum);
        builder.Property(p => p.Precision);
        builder.Property(p => p.ResolutionCount);
        builder.HasOne(st => st.MeasurementPoint)
            .WithMany(st => st.MeasurementPointTolerances)
            .HasForeignKey(st => st.MeasurementPointId)
            .IsRequired(true)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
