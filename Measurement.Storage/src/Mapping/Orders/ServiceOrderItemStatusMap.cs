/*
 * Maps service order item statuses to the ServiceOrderItemStatus table for Entity Framework,
 * keeping the locally added flag out of the schema.
 */
using MeasurementCommon.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Orders
{
    public class ServiceOrderItemStatusMap : IEntityTypeConfiguration<ServiceOrderItemStatus>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemStatus> builder)
        {
            // Only the table name is set; everything else follows conventions.
            builder.ToTable("ServiceOrderItemStatus");
            // IsLocallyAdded gets no column, so its value is neither saved nor loaded.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
