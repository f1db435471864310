/*
 * Maps ServiceParameterOverride to its table and excludes the in-memory IsLocallyAdded property.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.ServiceCapabilities
{
    internal sealed class ServiceParameterOverrideMap : IEntityTypeConfiguration<ServiceParameterOverride>
    {
        public void Configure(EntityTypeBuilder<ServiceParameterOverride> builder)
        {
            builder.ToTable("ServiceParameterOverride");
            // IsLocallyAdded gets no column, so SaveChanges neither writes nor reads it.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
