/*
 * Maps CategoryAlias to its table with a key generated on insert. Each alias row is tied to a
 * Category and to a Company, and deleting either one removes the alias.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Mappings.Commons;

internal sealed class CategoryAliasMap : IEntityTypeConfiguration<CategoryAlias>
{
    public void Configure(EntityTypeBuilder<CategoryAlias> builder)
    {
        builder.ToTable("CategoryAlias");

        builder.HasKey(item => item.Id);
        builder.Property(b => b.Id).ValueGeneratedOnAdd();

        builder.HasOne(item => item.Category)
            .WithMany(item => item.CategoryAliases)
            .HasForeignKey(item => item.CategoryId)
            .OnDelete(DeleteBehavior.Cascade);

        // Unlike Category, Company has no collection of aliases. The relationship is defined only
        // from the alias side.
        builder.HasOne(item => item.Company)
            .WithMany()
            .HasForeignKey(item => item.CompanyId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
