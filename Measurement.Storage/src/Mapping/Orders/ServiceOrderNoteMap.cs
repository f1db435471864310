/*
 * Maps ServiceOrderNote to the ServiceOrderNote table and leaves everything else to EF Core
 * conventions.
 */
using MeasurementCommon.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Orders
{
    public class ServiceOrderNoteMap : IEntityTypeConfiguration<ServiceOrderNote>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderNote> builder)
        {
            builder.ToTable("ServiceOrderNote");
        }
    }
}
