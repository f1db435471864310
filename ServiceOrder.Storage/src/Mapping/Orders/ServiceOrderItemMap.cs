/*
 * Maps service order items, keeps four properties out of the table, caps three string columns, and
 * links each item to an optional original item and an optional service group.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrder.Storage.Mapping.Orders
{
    internal class ServiceOrderItemMap : IEntityTypeConfiguration<ServiceOrderItem>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItem> builder)
        {
            builder.ToTable("ServiceOrderItem");

            // These four exist only in memory, so nothing written to them reaches the database.
            builder.Ignore(item => item.DocumentSectionValues);
            builder.Ignore(item => item.PONumber);
            builder.Ignore(item => item.PONumberOverride);
            builder.Ignore(item => item.IgnoreTaskThreshold);

            builder.Property(soi => soi.CustomWorkStatus)
                   .HasMaxLength(100);

            builder.Property(soi => soi.ServiceLevelCode)
                   .HasMaxLength(50);

            builder.Property(soi => soi.NextServiceLevelCode)
                   .HasMaxLength(50);

            // An item may point at another item of the same type. Deleting that original sets
            // OriginalOrderItemId to null here instead of deleting this item, and
            // IsRequired(false) allows rows with no original at all.
            builder.HasOne(soi => soi.OriginalOrderItem)
                   .WithMany()
                   .HasForeignKey(soi => soi.OriginalOrderItemId)
                   .OnDelete(DeleteBehavior.SetNull)
                   .IsRequired(false);

            builder.HasOne(soi => soi.ServiceGroup)
                   .WithMany()
                   .HasForeignKey(soi => soi.ServiceGroupId)
                   .OnDelete(DeleteBehavior.SetNull)
                   .IsRequired(false);
        }
    }
}
