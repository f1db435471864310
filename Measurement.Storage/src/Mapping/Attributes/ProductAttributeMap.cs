/*
 * Maps ProductAttribute to the ProductAttribute table, with all other columns chosen by
 * convention.
 */
using MeasurementCommon.Domain.Models.Attributes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Attributes
{
    internal class ProductAttributeMap : IEntityTypeConfiguration<ProductAttribute>
    {
        public void Configure(EntityTypeBuilder<ProductAttribute> builder)
        {
            builder.ToTable("ProductAttribute");

            // With no column behind it, IsLocallyAdded is never written or read.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
