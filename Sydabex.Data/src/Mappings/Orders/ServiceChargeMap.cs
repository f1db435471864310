/*
 * Maps ServiceCharge to its own table with a store-generated key, length limits on its text
 * columns and a lookup index on Name. Each charge belongs to a company, and deleting the company
 * takes its charges with it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceChargeMap : IEntityTypeConfiguration<ServiceCharge>
    {
        public void Configure(EntityTypeBuilder<ServiceCharge> builder)
        {
            builder.ToTable(nameof(ServiceCharge));

            builder.HasKey(g => g.Id);
            builder.Property(g => g.Id).ValueGeneratedOnAdd();

            builder.Property(item => item.Description)
                .HasMaxLength(2000);

            builder.Property(item => item.Name)
                .HasMaxLength(100);

            builder.Property(item => item.UnitName)
                .HasMaxLength(50);

            // The index is not unique, so two charges may share a Name.
            builder.HasIndex(item => item.Name);

            builder.HasOne(g => g.Company)
                .WithMany(g => g.ServiceCharges)
                .HasForeignKey(g => g.CompanyId)
                .OnDelete(DeleteBehavior.Cascade);

        }
    }
}
