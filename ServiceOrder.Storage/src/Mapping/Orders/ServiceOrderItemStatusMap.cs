/*
 * Gives EF Core the mapping for ServiceOrderItemStatus entities, leaving every column except the
 * ignored flag to convention.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrder.Storage.Mapping.Orders
{
    public class ServiceOrderItemStatusMap : IEntityTypeConfiguration<ServiceOrderItemStatus>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemStatus> builder)
        {
            // An ignored property gets no column, so its value is never written to or read from
            // the table.
            builder.Ignore(item => item.IsLocallyAdded);
            // Only the table name is set.
            builder.ToTable("ServiceOrderItemStatus");
        }
    }
}
