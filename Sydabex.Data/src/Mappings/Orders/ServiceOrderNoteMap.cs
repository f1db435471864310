/*
 * Maps ServiceOrderNote to its table and links each note to its order and to its owning employee.
 */
using Sydabex.Entities.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderNoteMap : IEntityTypeConfiguration<ServiceOrderNote>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderNote> builder)
        {
            builder.ToTable("ServiceOrderNote");

            // Notes are deleted together with their order. Deleting the owning employee keeps the
            // note but clears OwnerId.
            builder.HasOne(s => s.ServiceOrder)
            .WithMany(c => c.ServiceOrderNotes)
            .HasForeignKey(s => s.ServiceOrderId)
            .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(item => item.OwnerEmployee)
                .WithMany()
                .HasForeignKey(item => item.OwnerId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
