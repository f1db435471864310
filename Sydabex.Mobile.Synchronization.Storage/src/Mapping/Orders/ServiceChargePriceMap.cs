/*
 * Maps ServiceChargePrice to a table whose name is taken from the class name, and leaves
 * everything else about the entity to EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceChargePriceMap : IEntityTypeConfiguration<ServiceChargePrice>
{
    public void Configure(EntityTypeBuilder<ServiceChargePrice> builder)
    {
        builder.ToTable(nameof(ServiceChargePrice));
    }
}
