/*
 * Stores ServiceScheduleOption in its own table without IsLocallyAdded, with two optional links:
 * one to a ServiceOption and one to the ServiceScheduleSegment it belongs to.
 */
using System.Net.Sockets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Domain.Models.Schedules;

namespace ServiceOrder.Storage.Mapping.Schedules;

public class ServiceScheduleOptionMap: IEntityTypeConfiguration<ServiceScheduleOption>
{
    public void Configure(EntityTypeBuilder<ServiceScheduleOption> builder)
    {
        builder.Ignore(item => item.IsLocallyAdded);
        builder.ToTable(nameof(ServiceScheduleOption));

        // Deleting the ServiceOption clears ServiceOptionId on these rows instead of removing
        // them.
        builder 
            .HasOne(ssso => ssso.ServiceOption)
            .WithMany()
            .HasForeignKey(ssso => ssso.ServiceOptionId)
            .OnDelete(DeleteBehavior.SetNull);

        // This link is two-way: the segment's ServiceScheduleOptions collection holds these rows,
        // and deleting the segment nulls their ServiceScheduleSegmentId.
        builder
            .HasOne(sso => sso.ServiceScheduleSegment)
            .WithMany(o => o.ServiceScheduleOptions)
            .HasForeignKey(sso => sso.ServiceScheduleSegmentId)
            .OnDelete(DeleteBehavior.SetNull);

    }
}
