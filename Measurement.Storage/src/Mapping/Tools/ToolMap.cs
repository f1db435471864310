/*
 * Maps Tool to its table and ignores the locally-added flag and both timestamps, so none of the
 * three is stored.
 */
using MeasurementCommon.Domain.Models.Tools;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Tools
{
    internal class ToolMap : IEntityTypeConfiguration<Tool>
    {
        public void Configure(EntityTypeBuilder<Tool> builder)
        {
            builder.ToTable("Tool");
            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc);
        }
    }
}
