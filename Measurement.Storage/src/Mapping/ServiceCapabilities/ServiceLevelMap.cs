/*
 * Maps ServiceLevel to the ServiceLevel table and keeps IsLocallyAdded out of the database.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.ServiceCapabilities
{
    internal class ServiceLevelMap : IEntityTypeConfiguration<ServiceLevel>
    {
        public void Configure(EntityTypeBuilder<ServiceLevel> builder)
        {
            builder.ToTable("ServiceLevel");
            // With no column, IsLocallyAdded always holds its default value on entities read from
            // the database.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
