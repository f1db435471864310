/*
 * Links employees to service order item statuses through ServiceOrderItemStatusEmployee rows, and
 * each row points at one employee and one status.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

internal class ServiceOrderItemStatusEmployeeMap : IEntityTypeConfiguration<ServiceOrderItemStatusEmployee>
{
    public void Configure(EntityTypeBuilder<ServiceOrderItemStatusEmployee> builder)
    {
        builder.ToTable(nameof(ServiceOrderItemStatusEmployee));

        // WithMany() gives the employee type no collection of these rows, but deleting the
        // employee still removes them through cascade.
        builder.HasOne(soise => soise.Employee)
            .WithMany()
            .HasForeignKey(soise => soise.EmployeeId)
            .OnDelete(DeleteBehavior.Cascade);


        // Deleting the status also removes its employee rows, so a row goes when either side goes.
        builder.HasOne(soise => soise.ServiceOrderItemStatus)
            .WithMany(sois => sois.ServiceOrderItemStatusEmployees)
            .HasForeignKey(soise => soise.ServiceOrderItemStatusId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
