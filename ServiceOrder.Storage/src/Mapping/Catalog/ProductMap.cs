/*
 * Configures the Product table, named after the class, and leaves IsLocallyAdded unmapped. Each
 * product points to a Category via CategoryId, and deleting a category nulls that key instead of
 * deleting products.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Catalog;
using ServiceOrderCommon.Domain.Models.Clients;

namespace ServiceOrder.Storage.Mapping.Catalog
{
    public class ProductMap : IEntityTypeConfiguration<Product>
    {
        public void Configure(EntityTypeBuilder<Product> builder)
        {
            builder.ToTable($"{typeof(Product).Name}");
            builder.Ignore(item => item.IsLocallyAdded);


            // WithMany() without a lambda means Category carries no products collection, so
            // navigation runs from product to category only.
            builder.HasOne(item => item.Category)
                .WithMany()
                .HasForeignKey(item => item.CategoryId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(item => item.Category)
                .WithMany()
                .HasForeignKey(item => item.CategoryId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
