/*
 * Maps ServiceContract to a table named after the class; its link to service orders is set up from
 * the ServiceOrder side in ServiceOrderMap.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceContractMap : IEntityTypeConfiguration<ServiceContract>
{
    public void Configure(EntityTypeBuilder<ServiceContract> builder)
    {
        builder.ToTable(nameof(ServiceContract));
    }
}
