/*
 * Maps ProductAttribute as a link row joining one Product to one Attribute, keyed by a generated
 * Id.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Products;
using Attribute = Sydabex.Entities.Products.Attribute;

namespace Sydabex.Data.Mappings.Products
{
	public class ProductAttributeMap : IEntityTypeConfiguration<ProductAttribute>
	{
		public void Configure(EntityTypeBuilder<ProductAttribute> builder)
		{
			builder.ToTable("ProductAttribute");

			builder.HasKey(item => item.Id);

			builder.Property(item => item.Id)
				 .ValueGeneratedOnAdd();

			// Allows at most one row for each product and attribute pair, so the database rejects
			// giving a product the same attribute twice.
			builder.HasIndex(item => new { item.ProductId, item.AttributeId }).IsUnique();

			// Attribute.ProductAttributes lists these rows, and deleting an attribute deletes
			// them.
			builder.HasOne(item => item.Attribute)
					 .WithMany(item => item.ProductAttributes)
					 .HasForeignKey(item => item.AttributeId)
					 .OnDelete(DeleteBehavior.Cascade);

			// Product has no collection of these rows, but deleting a product still deletes them.
			builder.HasOne(item => item.Product)
					 .WithMany()
					 .HasForeignKey(item => item.ProductId)
					 .OnDelete(DeleteBehavior.Cascade);
		}
	}
}
