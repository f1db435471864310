/*
 * Maps MeasurementBatch to a table of the same name with no further rules, so keys, columns and
 * relationships come from EF Core conventions and the class itself.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Measurements;

namespace ServiceOrder.Storage.Mapping.Measurements
{
    internal class MeasurementBatchMap : IEntityTypeConfiguration<MeasurementBatch>
    {
        public void Configure(EntityTypeBuilder<MeasurementBatch> builder)
        {
            builder.ToTable($"{typeof(MeasurementBatch).Name}");
        }
    }
}
