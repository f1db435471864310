/*
 * Maps UncertaintyValue to its table. The locally-added flag and both timestamps are ignored, so
 * they live only on in-memory instances and never in columns.
 */
using MeasurementCommon.Domain.Models.Uncertainties;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Uncertainties
{
    internal class UncertaintyValueMap : IEntityTypeConfiguration<UncertaintyValue>
    {
        public void Configure(EntityTypeBuilder<UncertaintyValue> builder)
        {
            builder.ToTable("UncertaintyValue");
            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc);
        }
    }
}
