/*
 * Maps MeasurementConditionFactor to its table with a database-generated key and a row version. It
 * also sets up a cascading link to the owning condition, fixed decimal precision for the numeric
 * fields, length limits on the text fields and an index for lookups by condition and factor.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;

namespace Measurement.Storage.Mapping.Measurements
{
    internal class MeasurementConditionFactorMap : IEntityTypeConfiguration<MeasurementConditionFactor>
    {
        public void Configure(EntityTypeBuilder<MeasurementConditionFactor> builder)
        {
            builder.ToTable("MeasurementConditionFactor");
            builder.HasKey(item => item.Id);
            // The key value comes from the database on insert, so new factors are added without an
            // Id.
            builder.Property(item => item.Id).ValueGeneratedOnAdd();
            builder.Property(item => item.DataVersion).IsRowVersion();
            // Deleting a MeasurementCondition deletes its factors too, and each condition reaches
            // its factors through MeasurementConditionFactors.
            builder.HasOne(item => item.MeasurementCondition).WithMany(item => item.MeasurementConditionFactors).HasForeignKey(item => item.MeasurementConditionId)
                .OnDelete(DeleteBehavior.Cascade);
            // Precision 12 with scale 5 leaves seven digits before the point, so 1234567.12345
            // fits but 12345678 does not. The same applies to both range bounds.
            builder.Property(item => item.FactorValue).HasPrecision(12,5);
            builder.Property(item => item.ValidRangeMin).HasPrecision(12,5);
            builder.Property(item => item.ValidRangeMax).HasPrecision(12,5);
            builder.Property(item => item.FactorName).HasMaxLength(100);
            builder.Property(item => item.FactorUom).HasMaxLength(20);
            builder.Property(item => item.ValidUom).HasMaxLength(100);
            // The index is not unique, so the same condition and factor pair may appear more than
            // once.
            builder.HasIndex(item => new { item.MeasurementConditionId, item.FactorId }).HasName("IX_FactorIdConditionId");
        }
    }
}
