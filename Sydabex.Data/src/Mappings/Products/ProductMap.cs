/*
 * Maps Product with a required Name of up to 450 characters, a part number of up to 400, an index
 * on Name, and links to a manufacturer and a category.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Products;

namespace Sydabex.Data.Mappings.Products
{
	public class ProductMap : IEntityTypeConfiguration<Product>
	{
		public void Configure(EntityTypeBuilder<Product> builder)
		{
			builder.ToTable("Product");

			builder.HasKey(p => p.Id);

			builder.Property(p => p.Name)
				.IsRequired()
				.HasMaxLength(450);

			builder.Property(p => p.ManufacturerPartNumber)
				.HasMaxLength(400);

			builder.HasIndex(item => item.Name);

			// Deleting a manufacturer keeps its products and sets their ManufacturerId to null
			// instead.
			builder.HasOne(item => item.Manufacturer)
					 .WithMany()
					 .HasForeignKey(item => item.ManufacturerId)
					 .OnDelete(DeleteBehavior.SetNull);

			// Categories work the same way: removing one leaves its products in place with a null
			// CategoryId.
			builder.HasOne(item => item.Category)
					 .WithMany()
					 .HasForeignKey(item => item.CategoryId)
					 .OnDelete(DeleteBehavior.SetNull);
		}
	}
}
