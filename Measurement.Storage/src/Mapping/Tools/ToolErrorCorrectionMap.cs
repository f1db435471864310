using MeasurementCommon.Domain.Models.Tools;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;

namespace Measurement.Storage.Mapping.Tools
{
    internal sealed class ToolErrorCorrectionMap : IEntityTypeConfiguration<ToolErrorCorrection>
    {
        public void Configure(EntityTypeBuilder<ToolErrorCorrection> builder)
        {
            builder.ToTable("ToolErrorCorrection");

            // The deviation is stored with 6 decimal places, like the range values, so a value of 0.125
            // is kept exactly.
            builder.Property(item => item.Deviation)
                .HasPrecision(18, 6);

            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
