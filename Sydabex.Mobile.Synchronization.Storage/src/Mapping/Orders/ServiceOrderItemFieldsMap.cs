/*
 * Stores ServiceOrderItemField rows in their own table and ties each one to a
 * ServiceOrderItemTask.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderItemFieldsMap : IEntityTypeConfiguration<ServiceOrderItemField>
{
    public void Configure(EntityTypeBuilder<ServiceOrderItemField> builder)
    {
        builder.ToTable(nameof(ServiceOrderItemField));

        // Cascade removes a task's fields along with it; because tasks also cascade from items,
        // deleting an item clears its fields too.
        builder.HasOne(soif => soif.ServiceOrderItemTask)
            .WithMany(soi => soi.ServiceOrderItemFields)
            .HasForeignKey(soif => soif.ServiceOrderItemTaskId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
