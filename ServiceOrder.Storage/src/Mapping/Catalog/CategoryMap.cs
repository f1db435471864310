/*
 * Maps Category to its own table for Entity Framework Core, leaving IsLocallyAdded out of the
 * schema.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Catalog;


namespace ServiceOrder.Storage.Mapping.Catalog
{
    public class CategoryMap : IEntityTypeConfiguration<Category>
    {
        public void Configure(EntityTypeBuilder<Category> builder)
        {
            // The flag gets no column, so it is never saved or loaded.
            builder.Ignore(item => item.IsLocallyAdded);
            // Table name comes from the Category type name.
            builder.ToTable($"{typeof(Category).Name}");
        }
    }
}
