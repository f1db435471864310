/*
 * Maps the Attribute entity to its table with a generated Id key, and lets each Name, CompanyId
 * and AttributeScope combination appear once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Products;
using Attribute = Sydabex.Entities.Products.Attribute;

namespace Sydabex.Data.Mappings.Products
{
	public class AttributeMap : IEntityTypeConfiguration<Attribute>
	{
		public void Configure(EntityTypeBuilder<Attribute> builder)
		{
			builder.ToTable("Attribute");

			builder.HasKey(item => item.Id);

			builder.Property(item => item.Id)
				 .ValueGeneratedOnAdd();

			// The database rejects a second attribute with the same name, company and scope.
			builder.HasIndex(item => new { item.Name, item.CompanyId, item.AttributeScope }).IsUnique();

		}
	}
}
