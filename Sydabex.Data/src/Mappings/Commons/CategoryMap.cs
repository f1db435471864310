/*
 * Maps Category with a key generated on insert and a required Name of at most 400 characters. The
 * Name index is not unique, so two categories may share a name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Mappings.Commons;

public class CategoryMap : IEntityTypeConfiguration<Category>
{
    public void Configure(EntityTypeBuilder<Category> builder)
    {
        builder.ToTable("Category");

        builder.HasKey(category => category.Id);
        builder.Property(b => b.Id).ValueGeneratedOnAdd();

        builder.Property(category => category.Name)
               .IsRequired()
                .HasMaxLength(400);

        builder.HasIndex(category => category.Name);
    }
}
