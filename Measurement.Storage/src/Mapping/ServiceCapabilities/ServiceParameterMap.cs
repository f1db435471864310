/*
 * Maps ServiceParameter to the ServiceParameter table without storing IsLocallyAdded.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.ServiceCapabilities
{
    internal sealed class ServiceParameterMap : IEntityTypeConfiguration<ServiceParameter>
    {
        public void Configure(EntityTypeBuilder<ServiceParameter> builder)
        {
            builder.ToTable("ServiceParameter");
            // An entity loaded back from the database carries only the default value of
            // IsLocallyAdded.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
