/*
 * Maps Category to the Category table and renames one column.
 */
using MeasurementCommon.Domain.Models.Catalog;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Catalog
{
    public class CategoryMap : IEntityTypeConfiguration<Category>
    {
        public void Configure(EntityTypeBuilder<Category> builder)
        {
            builder.ToTable("Category");
            // RootCategoryId reads and writes the ParentCategoryId column, and queries that filter
            // on it are translated to that column.
            builder.Property(item => item.RootCategoryId).HasColumnName("ParentCategoryId");

            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
