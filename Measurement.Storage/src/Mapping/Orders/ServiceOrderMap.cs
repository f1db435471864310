/*
 * Maps ServiceOrder to its table with two optional links and a DataVersion row version for
 * concurrency checks.
 */
using MeasurementCommon.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Orders
{
    internal class ServiceOrderMap : IEntityTypeConfiguration<ServiceOrder>
    {
        public void Configure(EntityTypeBuilder<ServiceOrder> builder)
        {
            builder.ToTable("ServiceOrder");
            // Deleting the vendor site or the client vendor clears VendorSiteId or VendorId on the
            // order instead of deleting it.
            builder.HasOne(so => so.VendorSite).WithMany().HasForeignKey(so => so.VendorSiteId).OnDelete(DeleteBehavior.SetNull);
            builder.HasOne(so => so.ClientVendor).WithMany().HasForeignKey(so => so.VendorId).OnDelete(DeleteBehavior.SetNull);
            builder.Property(item => item.DataVersion).IsRowVersion();
        }
    }
}
