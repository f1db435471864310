/*
 * Maps the ServiceOrderItemPart entity to the ServiceOrderItemPart table and sets nothing further,
 * so other settings come from conventions or attributes.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Orders
{
    class ServiceOrderItemPartMap : IEntityTypeConfiguration<ServiceOrderItemPart>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemPart> builder)
        {
            builder.ToTable("ServiceOrderItemPart");
        }
    }
}
