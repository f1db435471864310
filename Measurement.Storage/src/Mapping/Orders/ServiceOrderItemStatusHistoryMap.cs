/*
 * Maps ServiceOrderItemStatusHistory to the ServiceOrderItemStatusHistory table. Keys, columns and
 * relations are left to EF Core conventions.
 */
using MeasurementCommon.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Orders
{
    public class ServiceOrderItemStatusHistoryMap : IEntityTypeConfiguration<ServiceOrderItemStatusHistory>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemStatusHistory> builder)
        {
            builder.ToTable("ServiceOrderItemStatusHistory");
        }
    }
}
