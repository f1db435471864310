/*
 * Maps ServiceChargePrice, which holds the fixed and per-unit amounts for one service charge under
 * one service pricing. Deleting either parent cascades to the row, and a unique index keeps one
 * row per pair.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceChargePriceMap : IEntityTypeConfiguration<ServiceChargePrice>
    {
        public void Configure(EntityTypeBuilder<ServiceChargePrice> builder)
        {
            builder.ToTable(nameof(ServiceChargePrice));

            builder.HasKey(g => g.Id);
            builder.Property(g => g.Id).ValueGeneratedOnAdd();
            // Both amounts use the money column type.
            builder.Property(item => item.FixedCharge)
                .HasColumnType("money");

            builder.Property(item => item.PerUnitCharge)
                .HasColumnType("money");

            builder.HasOne(g => g.ServiceCharge)
                .WithMany(g => g.ServiceChargePrices)
                .HasForeignKey(g => g.ServiceChargeId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(g => g.ServicePricing)
                .WithMany(g => g.ServiceChargePrices)
                .HasForeignKey(g => g.ServicePricingId)
                .OnDelete(DeleteBehavior.Cascade);

            // The database rejects a second row with the same ServiceChargeId and
            // ServicePricingId; for example, adding charge 3 under pricing 7 twice fails on this
            // index.
            builder.HasIndex(item => new { item.ServiceChargeId, item.ServicePricingId })
                .IsUnique()
                .HasName("IX_UniqueServiceChargePricing");
        }
    }
}
