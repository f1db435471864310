/*
 * Maps CategoryAttribute to the CategoryAttribute table, with all other columns chosen by
 * convention.
 */
using MeasurementCommon.Domain.Models.Catalog;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Catalog
{
    public class CategoryAttributeMap : IEntityTypeConfiguration<CategoryAttribute>
    {
        public void Configure(EntityTypeBuilder<CategoryAttribute> builder)
        {
            builder.ToTable("CategoryAttribute");
            
            // IsLocallyAdded is kept out of the model, so changes to it are never saved.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
