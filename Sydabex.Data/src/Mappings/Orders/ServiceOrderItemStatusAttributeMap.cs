/*
 * Maps the attributes of a service order item status to their own table, keyed by Id. Deleting a
 * status also deletes all of its attributes, which it exposes through
 * ServiceOrderItemStatusAttributes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderItemStatusAttributeMap : IEntityTypeConfiguration<ServiceOrderItemStatusAttribute>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemStatusAttribute> builder)
        {
            builder.ToTable("ServiceOrderItemStatusAttribute");

            builder.HasKey(g => g.Id);

            builder.HasOne(soise => soise.ServiceOrderItemStatus)
                .WithMany(sois => sois.ServiceOrderItemStatusAttributes )
                .HasForeignKey(soise => soise.ServiceOrderItemStatusId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
