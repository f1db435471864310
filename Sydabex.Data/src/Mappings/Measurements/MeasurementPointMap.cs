/*
 * Maps MeasurementPoint with a generated key, fixed decimal precision for its nominal, range and
 * raw tolerance values, two named indexes, and seven references. Parameter and MeasurementSet own
 * the point and delete it with them. The linked point, tool range, asset range and both tools use
 * SetNull, so removing them only clears the key on the point.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Measurements;
using Sydabex.Database.Extensions;

namespace Sydabex.Data.Mappings.Measurements;

public class MeasurementPointMap : IEntityTypeConfiguration<MeasurementPoint>
{
    public void Configure(EntityTypeBuilder<MeasurementPoint> builder)
    {
        builder.ToTable("MeasurementPoint");
        builder.HasKey(item => item.Id);
        builder.Property(item => item.Id).ValueGeneratedOnAdd();
        // Migrations refer to these explicit index names, so changing a name drops and recreates
        // the index.
        builder.HasIndex(item => item.MeasurementNotTakenReason).HasName("IX_MeasurementNotTakenResult");
        builder.HasIndex(item => item.HideFromCertificate).HasName("IX_HideFromCertificate");
        // Precision 18 with scale 6 leaves 12 integer digits, up to 999999999999.999999; the
        // original and raw values below keep the same 12 integer digits but get three more
        // fractional digits with 21,9.
        builder.Property(item => item.Nominal).HasPrecision(18, 6);
        builder.Property(item => item.ToolRangeMin).HasPrecision(18, 6);
        builder.Property(item => item.ToolRangeMax).HasPrecision(18, 6);
        builder.Property(item => item.ExpectedValue).HasPrecision(18, 6);
        builder.Property(item => item.Resolution).HasPrecision(18, 6);
        builder.Property(item => item.RangeMin).HasPrecision(18, 6);
        builder.Property(item => item.RangeMax).HasPrecision(18, 6);
        builder.Property(st => st.OriginalExpectedValue).HasPrecision(21, 9);
        builder.Property(st => st.NominalRaw).HasPrecision(21, 9);
        builder.Property(st => st.ToleranceMaximumRaw).HasPrecision(21, 9);
        builder.Property(st => st.ToleranceMinimumRaw).HasPrecision(21, 9);
        // Self-reference within the same table: IsRequired(false) lets LinkedMeasurementPointId be
        // empty, and deleting the target point clears the link rather than deleting the point that
        // refers to it.
        builder.HasOne(mp => mp.LinkedMeasurementPoint)
            .WithMany()
            .HasForeignKey(mp => mp.LinkedMeasurementPointId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);
        builder.HasOne(mp => mp.ToolRange)
            .WithMany(item => item.MeasurementPoints)
            .HasForeignKey(mp => mp.ToolRangeId)
            .OnDelete(DeleteBehavior.SetNull);
        builder.HasOne(mp => mp.AssetRange)
            .WithMany()
            .HasForeignKey(mp => mp.AssetRangeId)
            .OnDelete(DeleteBehavior.SetNull);
        // Deleting a Parameter deletes its points, and through the cascade rules in the other maps
        // also their tolerances, fields and measurements.
        builder.HasOne(item => item.Parameter)
            .WithMany(item => item.MeasurementPoints)
            .HasForeignKey(item => item.ParameterId)
            .OnDelete(DeleteBehavior.Cascade);
        builder.HasOne(item => item.MeasurementSet)
            .WithMany(item => item.MeasurementPoints)
            .HasForeignKey(item => item.MeasurementSetId)
            .OnDelete(DeleteBehavior.Cascade);
        builder.HasOne(mp => mp.MeasurementTool)
            .WithMany()
            .HasForeignKey(mp => mp.MeasurementToolId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);
        builder.HasOne(mp => mp.MeasurementAdditionalTool)
            .WithMany()
            .HasForeignKey(mp => mp.MeasurementAdditionalToolId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);
        // The column name equals the property name, so this line only states the default
        // explicitly.
        builder.Property(item => item.IsMultiTolerance).HasColumnName("IsMultiTolerance");
    }
}
