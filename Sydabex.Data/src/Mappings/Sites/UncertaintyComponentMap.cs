/*
 * Maps UncertaintyComponent, a row that belongs to one UncertaintyBudget and also references an
 * InfluenceUnits and an InfluenceQuantity. Each of those three entities keeps a collection of its
 * components.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Sites;

namespace Sydabex.Data.Mappings.Sites
{
	public class UncertaintyComponentMap : IEntityTypeConfiguration<UncertaintyComponent>
	{
		public void Configure(EntityTypeBuilder<UncertaintyComponent> builder)
		{
			builder.ToTable("UncertaintyComponent");

			builder.HasKey(uc => uc.Id);

			builder.Property(uc => uc.Id)
				 .ValueGeneratedOnAdd();

			// Deleting a budget deletes its components, and UncertaintyValueMap then deletes their
			// values.
			builder.HasOne(uc => uc.UncertaintyBudget)
				.WithMany(site => site.UncertaintyComponents)
				.HasForeignKey(uc => uc.UncertaintyBudgetId)
				.OnDelete(DeleteBehavior.Cascade);

			// Units and quantities also cascade, so removing either one deletes every component
			// that uses it.
			builder.HasOne(item => item.InfluenceUnits)
				.WithMany(item => item.UncertaintyComponents)
				.HasForeignKey(item => item.InfluenceUnitsId)
				.OnDelete(DeleteBehavior.Cascade);

			builder.HasOne(item => item.InfluenceQuantity)
				.WithMany(item => item.UncertaintyComponents)
				.HasForeignKey(item => item.InfluenceQuantityId)
				.OnDelete(DeleteBehavior.Cascade);

			// A non-unique index on UncertaintyRepresentation, given a fixed name.
			builder.HasIndex(item => item.UncertaintyRepresentation)
				.HasName("IX_UncertaintyRepresentation");
		}
	}
}
