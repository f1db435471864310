/*
 * Maps ServiceOrder: its table, one column whose name differs from its property, and four optional
 * references whose deletion clears the key instead of removing the order.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderMap : IEntityTypeConfiguration<ServiceOrder>
{
    public void Configure(EntityTypeBuilder<ServiceOrder> builder)
    {
        builder.ToTable(nameof(ServiceOrder));

        // Because the property is set up by string name, EF creates a shadow property if the CLR
        // type has none; the value is read from and written to CustomerTaxExcempt, so changing
        // either string changes which column is used.
        builder.Property<bool>("IsTaxExempt").HasColumnName("CustomerTaxExcempt");

        builder.HasOne(so => so.ShippingAddress)
            .WithMany()
            .HasForeignKey(so => so.ShippingAddressId)
            .OnDelete(DeleteBehavior.SetNull);

        builder.HasOne(so => so.BillingAddress)
            .WithMany()
            .HasForeignKey(so => so.BillingAddressId)
            .OnDelete(DeleteBehavior.SetNull);

        builder.HasOne(so => so.ServiceContract)
            .WithMany(serviceContract => serviceContract.ServiceOrders)
            .HasForeignKey(so => so.ServiceContractId)
            .OnDelete(DeleteBehavior.SetNull);


        // The key VendorId does not follow the ClientVendor navigation name, so it has to be named
        // here.
        builder.HasOne(so => so.ClientVendor)
            .WithMany()
            .HasForeignKey(so => so.VendorId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
