/*
 * Maps ServiceOptionParameter to its table and leaves IsLocallyAdded out of the persisted model.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.ServiceCapabilities
{
    internal class ServiceOptionParameterMap : IEntityTypeConfiguration<ServiceOptionParameter>
    {
        public void Configure(EntityTypeBuilder<ServiceOptionParameter> builder)
        {
            builder.ToTable("ServiceOptionParameter");
            // IsLocallyAdded has no column, so queries cannot filter or sort on it.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
