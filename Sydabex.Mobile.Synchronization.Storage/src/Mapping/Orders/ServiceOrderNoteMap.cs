/*
 * Maps ServiceOrderNote rows, which each belong to one service order and may name an owning
 * employee.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderNoteMap : IEntityTypeConfiguration<ServiceOrderNote>
{
    public void Configure(EntityTypeBuilder<ServiceOrderNote> builder)
    {
        builder.ToTable(nameof(ServiceOrderNote));

        // Notes are deleted along with their order.
        builder.HasOne(s => s.ServiceOrder)
            .WithMany(c => c.ServiceOrderNotes)
            .HasForeignKey(s => s.ServiceOrderId)
            .OnDelete(DeleteBehavior.Cascade);

        // Deleting the owning employee keeps the note and sets OwnerId to null; employees get no
        // collection of notes.
        builder.HasOne(item => item.OwnerEmployee)
            .WithMany()
            .HasForeignKey(item => item.OwnerId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
