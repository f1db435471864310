/*
 * Maps MeasurementCondition to the MeasurementCondition table and uses DataVersion for optimistic
 * concurrency.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Measurements
{
    internal class MeasurementConditionMap : IEntityTypeConfiguration<MeasurementCondition>
    {
        public void Configure(EntityTypeBuilder<MeasurementCondition> builder)
        {
            builder.ToTable("MeasurementCondition");
            // The row version changes on each update, so concurrent edits from two contexts cannot
            // silently overwrite each other.
            builder.Property(item => item.DataVersion).IsRowVersion();
        }
    }
}
