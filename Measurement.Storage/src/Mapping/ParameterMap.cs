/*
 * Maps Parameter to its table with high-precision conversion values and leaves three properties
 * out of the model.
 */
using MeasurementCommon.Domain.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;

namespace Measurement.Storage.Mapping
{
    internal class ParameterMap : IEntityTypeConfiguration<Parameter>
    {
        public void Configure(EntityTypeBuilder<Parameter> builder)
        {
            builder.ToTable("Parameter");

            // Precision 29 with scale 12 allows 17 integer digits and 12 decimals; the log scale
            // factor and the offset below share this shape.
            builder.Property(item => item.ConversionScaleFactor)
                .HasPrecision(29, 12);

            builder.Property(item => item.ConversionLogScaleFactor)
                .HasPrecision(29, 12);

            builder.Property(item => item.ConversionOffset)
                .HasPrecision(29, 12);

            // Because these timestamps are ignored, the UpdatedOnUtc stamp set during
            // SaveChangesAsync stays on the instance and is not written.
            builder.Ignore(item => item.CreatedOnUtc);
            builder.Ignore(item => item.UpdatedOnUtc);
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
