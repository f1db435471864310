/*
 * Maps the domain Environment model, chosen through the alias, to its table, and ignores
 * IsLocallyAdded so that flag is never a stored column.
 */
using Environment = MeasurementCommon.Domain.Models.Environment;
using MeasurementCommon.Domain.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping
{
    internal class EnvironmentMap : IEntityTypeConfiguration<Environment>
    {
        public void Configure(EntityTypeBuilder<Environment> builder)
        {
            builder.ToTable("Environment");
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
