/*
 * Maps ProductPart for Entity Framework Core, with no relationships configured here: only the
 * table and the unmapped IsLocallyAdded flag.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Catalog;


namespace ServiceOrder.Storage.Mapping.Catalog
{
    public class ProductPartMap : IEntityTypeConfiguration<ProductPart>
    {
        public void Configure(EntityTypeBuilder<ProductPart> builder)
        {
            // Ignored, so this flag exists only in memory.
            builder.Ignore(item => item.IsLocallyAdded);
            // The ProductPart table is named after its class.
            builder.ToTable($"{typeof(ProductPart).Name}");
        }
    }
}
