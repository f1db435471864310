/*
 * Maps ClientServiceLevelParameter to its table without storing the IsLocallyAdded property.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.ServiceCapabilities
{
    internal class ClientServiceLevelParameterMap : IEntityTypeConfiguration<ClientServiceLevelParameter>
    {
        public void Configure(EntityTypeBuilder<ClientServiceLevelParameter> builder)
        {
            builder.ToTable("ClientServiceLevelParameter");
            // IsLocallyAdded lives only in memory, so it is lost after every save and reload.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
