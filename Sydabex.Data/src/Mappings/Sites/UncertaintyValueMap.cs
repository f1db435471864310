/*
 * Maps UncertaintyValue rows with a generated Id. Each row is owned by one UncertaintyComponent
 * and deleted with it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Sites;

namespace Sydabex.Data.Mappings.Sites
{
	public class UncertaintyValueMap : IEntityTypeConfiguration<UncertaintyValue>
	{
		public void Configure(EntityTypeBuilder<UncertaintyValue> builder)
		{
			builder.ToTable("UncertaintyValue");

			builder.HasKey(uv => uv.Id);

			builder.Property(uv => uv.Id)
				 .ValueGeneratedOnAdd();

			// ParameterName is limited to 100 characters and gets a non-unique index with a fixed
			// name.
			builder.Property(item => item.ParameterName)
				.HasMaxLength(100);

			builder.HasIndex(item => item.ParameterName)
				.HasName("IX_ParameterName");

			// The values are listed in UncertaintyComponent.UncertaintyValues.
			builder.HasOne(uv => uv.UncertaintyComponent)
				.WithMany(uc => uc.UncertaintyValues)
				.HasForeignKey(uv => uv.UncertaintyComponentId)
				.OnDelete(DeleteBehavior.Cascade);
		}
	}
}
