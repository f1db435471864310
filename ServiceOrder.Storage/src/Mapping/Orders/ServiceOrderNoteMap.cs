/*
 * Maps service order notes to the "ServiceOrderNote" table; nothing else is set here, so
 * conventions and attributes decide the rest.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrder.Storage.Mapping.Orders
{
    public class ServiceOrderNoteMap : IEntityTypeConfiguration<ServiceOrderNote>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderNote> builder)
        {
            builder.ToTable("ServiceOrderNote");
        }
    }
}
