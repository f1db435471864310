/*
 * Maps AssetAttribute to the AssetAttribute table, with every other column chosen by convention.
 */
using MeasurementCommon.Domain.Models.Attributes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Attributes
{
    public class AssetAttributeMap : IEntityTypeConfiguration<AssetAttribute>
    {
        public void Configure(EntityTypeBuilder<AssetAttribute> builder)
        {
            builder.ToTable("AssetAttribute");

            // IsLocallyAdded gets no column, so it is never saved and reads back as its default.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
