/*
 * Fixes the decimal precision of the price, discount and quantity columns for order item parts.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrder.Storage.Mapping.Orders
{
    internal class ServiceOrderItemPartMap : IEntityTypeConfiguration<ServiceOrderItemPart>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemPart> builder)
        {
            builder.ToTable("ServiceOrderItemPart");

            // Precision 12 with scale 2 keeps two decimals and ten integer digits, so
            // 9999999999.99 is the largest price; discount and quantity at (5, 2) top out at
            // 999.99.
            builder.Property(m => m.Price)
                .HasPrecision(12, 2);
            builder.Property(m => m.Discount)
                .HasPrecision(5, 2);
            builder.Property(m => m.Quantity)
                .HasPrecision(5, 2);

        }
    }
}
