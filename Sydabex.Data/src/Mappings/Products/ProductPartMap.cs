/*
 * Maps ProductPart, which ties one product to one company, to its own table with a store-generated
 * key; deleting either the company or the product deletes the row.
 */
using Sydabex.Entities.Companies;
using Sydabex.Entities.Products;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Products
{
    public class ProductPartMap : IEntityTypeConfiguration<ProductPart>
    {
        public void Configure(EntityTypeBuilder<ProductPart> builder)
        {
            builder.ToTable(nameof(ProductPart));

            builder.HasKey(pp => pp.Id);
            builder.Property(pp => pp.Id).ValueGeneratedOnAdd();

            builder.HasOne(pp => pp.Company)
                .WithMany(company => company.ProductParts)
                .HasForeignKey(pp => pp.CompanyId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(pp => pp.Product)
                .WithMany()
                .HasForeignKey(pp => pp.ProductId)
                .OnDelete(DeleteBehavior.Cascade);

            // The unique index allows at most one ProductPart per company and product, so the
            // database rejects inserting company 2 with product 5 a second time.
            builder.HasIndex(item => new { item.CompanyId, item.ProductId })
                .IsUnique()
                .HasName("IX_UniqueProductCompany");
        }
    }
}
