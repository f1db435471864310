/*
 * Maps ServicePricing under a Company and a Currency, each cascading on delete. The relationships
 * are declared before the key, which does not change the resulting model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels;

public class ServicePricingMap : IEntityTypeConfiguration<ServicePricing>
{
    public void Configure(EntityTypeBuilder<ServicePricing> builder)
    {
        builder.ToTable("ServicePricing");

        builder.HasOne(item => item.Company).WithMany(item => item.ServicePricings).HasForeignKey(item => item.CompanyId).OnDelete(DeleteBehavior.Cascade);
        // Deleting a currency removes every pricing in it. Through ServiceTaskPriceMap and
        // ServiceTaskPriceAttributeMap, it also removes those pricings' task prices and their
        // attributes.
        builder.HasOne(item => item.Currency).WithMany(item => item.ServicePricings).HasForeignKey(item => item.CurrencyId).OnDelete(DeleteBehavior.Cascade);

        builder.HasKey(sp => sp.Id);
        builder.Property(sp => sp.Id).ValueGeneratedOnAdd();
    }
}
