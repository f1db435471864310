/*
 * Maps ProductPartCompatability rows, each tying a product part to a category, a manufacturer and
 * a product. A unique index over those four keys stores each combination only once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Products;

namespace Sydabex.Data.Mappings.Products
{
	public class ProductPartCompatabilityMap : IEntityTypeConfiguration<ProductPartCompatability>
	{
		public void Configure(EntityTypeBuilder<ProductPartCompatability> builder)
		{
			builder.ToTable("ProductPartCompatability");

			builder.HasKey(item => item.Id);

			builder.Property(s => s.Id)
				 .ValueGeneratedOnAdd();

			// ProductPart.ProductPartCompatabilities lists these rows, and removing the part
			// removes them.
			builder.HasOne(item => item.ProductPart)
					 .WithMany(item => item.ProductPartCompatabilities)
					 .HasForeignKey(item => item.ProductPartId)
					 .OnDelete(DeleteBehavior.Cascade);

			// Deleting a category or a manufacturer also deletes these rows, while deleting a
			// product only sets ProductId to null and keeps the row.
			builder.HasOne(item => item.Category)
					 .WithMany()
					 .HasForeignKey(item => item.CategoryId)
					 .OnDelete(DeleteBehavior.Cascade);

			builder.HasOne(item => item.Manufacturer)
					 .WithMany()
					 .HasForeignKey(item => item.ManufacturerId)
					 .OnDelete(DeleteBehavior.Cascade);

			builder.HasOne(item => item.Product)
					 .WithMany()
					 .HasForeignKey(item => item.ProductId)
					 .OnDelete(DeleteBehavior.SetNull);

			// The explicit name keeps the index name fixed instead of leaving it to the naming
			// convention.
			builder.HasIndex(item => new
			{
				item.ProductPartId,
				item.CategoryId,
				item.ManufacturerId,
				item.ProductId
			})
				.IsUnique()
				.HasName("IX_ProductPartCompatability");
		}
	}
}
