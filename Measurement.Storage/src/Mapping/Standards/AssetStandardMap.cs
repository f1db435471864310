/*
 * Maps AssetStandard to its table; IsLocallyAdded is ignored, so it is never a column and exists
 * only on in-memory instances.
 */
using MeasurementCommon.Domain.Models.Standards;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Standards
{
    public class AssetStandardMap : IEntityTypeConfiguration<AssetStandard>
    {
        public void Configure(EntityTypeBuilder<AssetStandard> builder)
        {
            builder.ToTable("AssetStandard");
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
