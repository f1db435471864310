/*
 * Maps ServiceOrderItemTask to the ServiceOrderItemTask table and leaves everything else to EF
 * Core conventions.
 */
using MeasurementCommon.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Orders
{
    internal class ServiceOrderItemTaskMap : IEntityTypeConfiguration<ServiceOrderItemTask>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemTask> builder)
        {
            builder.ToTable("ServiceOrderItemTask");
        }
    }
}
