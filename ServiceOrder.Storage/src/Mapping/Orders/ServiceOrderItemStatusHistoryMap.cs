/*
 * Sets only the table name for status history entries, so the rest of the mapping is left to EF
 * Core's conventions and any attributes on the entity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrder.Storage.Mapping.Orders
{
    public class ServiceOrderItemStatusHistoryMap : IEntityTypeConfiguration<ServiceOrderItemStatusHistory>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemStatusHistory> builder)
        {
            builder.ToTable("ServiceOrderItemStatusHistory");
        }
    }
}
