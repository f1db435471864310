/*
 * Maps ServiceOrderItem to its table and ties each item to an optional ServiceOrder.
 */
using MeasurementCommon.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Orders
{
    internal class ServiceOrderItemMap : IEntityTypeConfiguration<ServiceOrderItem>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItem> builder)
        {
            builder.ToTable("ServiceOrderItem");
            // When an order is deleted, its items are kept and ServiceOrderId is set to null, so
            // that foreign key must allow null.
            builder.HasOne(soi => soi.ServiceOrder).WithMany(so => so.ServiceOrderItems).HasForeignKey(soi => soi.ServiceOrderId).OnDelete(DeleteBehavior.SetNull);
        }
    }
}
