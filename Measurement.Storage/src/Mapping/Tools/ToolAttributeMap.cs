/*
 * Maps ToolAttribute to its table and ignores IsLocallyAdded, so that flag is neither written to
 * nor read from the database.
 */
using MeasurementCommon.Domain.Models.Tools;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Tools
{
    internal class ToolAttributeMap : IEntityTypeConfiguration<ToolAttribute>
    {
        public void Configure(EntityTypeBuilder<ToolAttribute> builder)
        {
            builder.ToTable("ToolAttribute");
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
