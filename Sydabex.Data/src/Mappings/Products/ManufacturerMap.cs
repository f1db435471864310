/*
 * Maps Manufacturer to its table with Id as key, a required Name of at most 400 characters, and an
 * index on Name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Products;

namespace Sydabex.Data.Mappings.Products
{
	public class ManufacturerMap : IEntityTypeConfiguration<Manufacturer>
	{
		public void Configure(EntityTypeBuilder<Manufacturer> builder)
		{
			builder.ToTable("Manufacturer");

			builder.HasKey(m => m.Id);

			builder.Property(m => m.Name)
				.IsRequired()
				.HasMaxLength(400);

			// The index is not unique, so two manufacturers may share a name.
			builder.HasIndex(item => item.Name);
		}
	}
}
