/*
 * Maps ServiceOptionField to the ServiceOptionField table while leaving IsLocallyAdded unstored.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.ServiceCapabilities
{
    internal class ServiceOptionFieldMap : IEntityTypeConfiguration<ServiceOptionField>
    {
        public void Configure(EntityTypeBuilder<ServiceOptionField> builder)
        {
            builder.ToTable("ServiceOptionField");
            // Any value set on IsLocallyAdded stays in memory only and is never written by
            // SaveChanges.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
