/*
 * Maps MeasurementField to its table with a row version and two cascading links, one to its
 * measurement set and one to its measurement point.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Measurements
{
    internal sealed class MeasurementFieldMap : IEntityTypeConfiguration<MeasurementField>
    {
        public void Configure(EntityTypeBuilder<MeasurementField> builder)
        {
            builder.ToTable("MeasurementField");
            builder.Property(item => item.DataVersion).IsRowVersion();
            // Deleting a MeasurementSet removes its fields, which the set lists in
            // MeasurementFields.
            builder.HasOne(item => item.MeasurementSet).WithMany(item => item.MeasurementFields).HasForeignKey(item => item.MeasurementSetId).OnDelete(DeleteBehavior.Cascade);
            // MeasurementPoint has no collection of fields, but deleting a point still deletes the
            // fields that reference it.
            builder.HasOne(item => item.MeasurementPoint).WithMany().HasForeignKey(item => item.MeasurementPointId).OnDelete(DeleteBehavior.Cascade);
        }
    }
}
