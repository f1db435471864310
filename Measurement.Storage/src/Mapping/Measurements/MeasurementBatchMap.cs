/*
 * Maps MeasurementBatch to the MeasurementBatch table and makes DataVersion its concurrency token.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Measurements
{
    internal class MeasurementBatchMap : IEntityTypeConfiguration<MeasurementBatch>
    {
        public void Configure(EntityTypeBuilder<MeasurementBatch> builder)
        {
            builder.ToTable("MeasurementBatch");
            // The database sets a row version on every write and EF Core checks it on update, so
            // saving a stale copy raises a concurrency error.
            builder.Property(item => item.DataVersion).IsRowVersion();
        }
    }
}
