/*
 * Maps ProductAttribute to its own table and links each row to one Attribute by AttributeId, with
 * no collection on Attribute pointing back; IsLocallyAdded is left unmapped.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Catalog;


namespace ServiceOrder.Storage.Mapping.Catalog
{
    public class ProductAttributeMap : IEntityTypeConfiguration<ProductAttribute>
    {
        public void Configure(EntityTypeBuilder<ProductAttribute> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            // typeof(ProductAttribute).Name gives "ProductAttribute", so renaming the class
            // changes the table name.
            builder.ToTable($"{typeof(ProductAttribute).Name}");

            // Deleting an attribute also deletes every product attribute row that points to it.
            builder.HasOne(item => item.Attribute)
                .WithMany()
                .HasForeignKey(item => item.AttributeId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
