/*
 * Tells EF Core how MeasurementConditionFactor rows are stored: a database-generated key,
 * length-limited text, fixed-precision decimals, a lookup index, and a parent MeasurementCondition
 * whose deletion also deletes its factors.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;
using Sydabex.Entities.Measurements;

namespace Sydabex.Data.Mappings.Measurements;

public class MeasurementConditionFactorMap : IEntityTypeConfiguration<MeasurementConditionFactor>
{
    public void Configure(EntityTypeBuilder<MeasurementConditionFactor> builder)
    {
        builder.ToTable("MeasurementConditionFactor");
        builder.HasKey(item => item.Id);
        builder.Property(item => item.Id).ValueGeneratedOnAdd();
        builder.Property(item => item.FactorName).HasMaxLength(100);
        builder.Property(item => item.FactorUom).HasMaxLength(20);
        builder.Property(item => item.ValidUom).HasMaxLength(100);
        // Precision 12 with scale 5 leaves 7 digits before the point, so values reach at most
        // 9999999.99999; both range bounds below use the same shape.
        builder.Property(item => item.FactorValue).HasPrecision(12,5);
        builder.Property(item => item.ValidRangeMin).HasPrecision(12,5);
        builder.Property(item => item.ValidRangeMax).HasPrecision(12,5);
        // MeasurementConditionId leads this non-unique composite index, so it also serves lookups
        // by condition alone.
        builder.HasIndex(item => new { item.MeasurementConditionId, item.FactorId }).HasName("IX_FactorIdConditionId");
        builder.HasOne(item => item.MeasurementCondition)
            .WithMany(item => item.MeasurementConditionFactors)
            .HasForeignKey(item => item.MeasurementConditionId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
