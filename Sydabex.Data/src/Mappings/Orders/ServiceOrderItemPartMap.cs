/*
 * Maps parts used on a service order, each tied to the order and to one of its items. Deleting the
 * order deletes its parts. Deleting only the item keeps the part on the order with its item link
 * cleared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderItemPartMap : IEntityTypeConfiguration<ServiceOrderItemPart>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemPart> builder)
        {
            builder.ToTable("ServiceOrderItemPart");
            builder.HasKey(soip => soip.Id);
            builder.Property(soip => soip.Id).ValueGeneratedOnAdd();

            // Precision (12, 2) allows 10 digits before the decimal point and 2 after, up to
            // 9999999999.99. Discount's (5, 2) allows up to 999.99.
            builder.Property(m => m.Price).HasPrecision(12, 2);
            builder.Property(m => m.Discount).HasPrecision(5, 2);

            builder.HasOne(soip => soip.ServiceOrderItem)
                .WithMany(soi => soi.ServiceOrderItemParts)
                .HasForeignKey(soip => soip.ServiceOrderItemId)
                .OnDelete(DeleteBehavior.SetNull);
            
            builder.HasOne(soip => soip.ServiceOrder)
                .WithMany(soi => soi.ServiceOrderParts)
                .HasForeignKey(soip => soip.ServiceOrderId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
