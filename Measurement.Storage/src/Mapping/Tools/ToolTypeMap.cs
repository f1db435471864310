/*
 * Maps ToolType to its table and leaves IsLocallyAdded, CreatedOnUtc and UpdatedOnUtc unmapped, so
 * none of them is persisted.
 */
using MeasurementCommon.Domain.Models.Tools;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Tools
{
    internal class ToolTypeMap : IEntityTypeConfiguration<ToolType>
    {
        public void Configure(EntityTypeBuilder<ToolType> builder)
        {
            builder.ToTable("ToolType");
            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc);
        }
    }
}
