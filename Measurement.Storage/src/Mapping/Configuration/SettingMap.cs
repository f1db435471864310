/*
 * Maps Setting to the Setting table, with all other columns chosen by convention.
 */
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Configuration
{
    public class SettingMap : IEntityTypeConfiguration<Setting>
    {
        public void Configure(EntityTypeBuilder<Setting> builder)
        {
            builder.ToTable("Setting");
            // IsLocallyAdded stays in memory only.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
