/*
 * Maps ServiceOrder to its table, links each order to a client vendor through VendorId with
 * cascading deletes, and maps one property to a differently named column.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Orders
{
    class ServiceOrderMap : IEntityTypeConfiguration<ServiceOrder>
    {
        public void Configure(EntityTypeBuilder<ServiceOrder> builder)
        {
            builder.ToTable("ServiceOrder");

            builder.HasOne(so => so.ClientVendor)
                .WithMany(cv => cv.ServiceOrders)
                .HasForeignKey(so => so.VendorId)
                .OnDelete(DeleteBehavior.Cascade);

            // IsTaxExempt is read from and written to the CustomerTaxExcempt column; the string
            // must match the property name exactly.
            builder.Property<bool>("IsTaxExempt").HasColumnName("CustomerTaxExcempt");
        }
    }
}
