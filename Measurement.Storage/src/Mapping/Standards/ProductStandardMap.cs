/*
 * Maps the ProductStandard model, named through the alias, to its table, and keeps IsLocallyAdded
 * out of the stored columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ProductStandard = MeasurementCommon.Domain.Models.Standards.ProductStandard;

namespace Measurement.Storage.Mapping.Standards
{
    internal class ProductStandardMap : IEntityTypeConfiguration<ProductStandard>
    {
        public void Configure(EntityTypeBuilder<ProductStandard> builder)
        {
            builder.ToTable("ProductStandard");
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
