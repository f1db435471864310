/*
 * Maps ServiceTask to the ServiceTask table and keeps IsLocallyAdded out of storage.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.ServiceCapabilities
{
    internal class ServiceTaskMap : IEntityTypeConfiguration<ServiceTask>
    {
        public void Configure(EntityTypeBuilder<ServiceTask> builder)
        {
            builder.ToTable("ServiceTask");
            // IsLocallyAdded is never persisted, so its value does not survive a reload.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
