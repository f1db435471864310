/*
 * Maps OfflineOrderNumber to its own table with a store-generated Id key, and each row belongs to
 * one company.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class OfflineOrderNumberMap : IEntityTypeConfiguration<OfflineOrderNumber>
    {
        public void Configure(EntityTypeBuilder<OfflineOrderNumber> builder)
        {
            builder.ToTable(nameof(OfflineOrderNumber));

            builder.HasKey(item => item.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Removing a company cascades to all of its offline order number rows.
            builder.HasOne(item => item.Company)
                .WithMany(company => company.OfflineOrderNumbers)
                .HasForeignKey(item => item.CompanyId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
