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

            // The deviation is rounded to 2 decimal places, so a value of 0.125 is stored at cent
            // precision.
            builder.Property(item => item.Deviation)
                .HasPrecision(18, 2);

            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
