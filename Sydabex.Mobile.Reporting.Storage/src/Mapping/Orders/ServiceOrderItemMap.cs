/*
 * Maps ServiceOrderItem to its table and ties each item to a service order and to an asset service
 * record. The item is deleted when either parent is deleted.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Sydabex.Mobile.Reporting.Domain.Models.Assets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Orders
{
    public class ServiceOrderItemMap : IEntityTypeConfiguration<ServiceOrderItem>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItem> builder)
        {
            builder.ToTable("ServiceOrderItem");

            builder.HasOne(so => so.ServiceOrder)
                .WithMany(cv => cv.ServiceOrderItems)
                .HasForeignKey(so => so.ServiceOrderId)
                .OnDelete(DeleteBehavior.Cascade);

            // Because this relation also cascades, removing an asset service record removes its
            // items and, through MeasurementBatchMap, their batches.
            builder.HasOne(so => so.AssetServiceRecord)
                .WithMany(cv => cv.ServiceOrderItems)
                .HasForeignKey(so => so.AssetServiceRecordId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
