/*
 * Maps ServiceLevelParameter to its table and excludes IsLocallyAdded from the stored model.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.ServiceCapabilities
{
    internal class ServiceLevelParameterMap : IEntityTypeConfiguration<ServiceLevelParameter>
    {
        public void Configure(EntityTypeBuilder<ServiceLevelParameter> builder)
        {
            builder.ToTable("ServiceLevelParameter");
            // The ignored property has no column, so queries cannot filter or sort on
            // IsLocallyAdded.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
