/*
 * Maps ServiceTask to its own table without IsLocallyAdded and links each task to an optional
 * ServiceOption and an optional ServiceLevel.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Core.Entities;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;


namespace ServiceOrder.Storage.Mapping.ServiceCapabilities;

public class ServiceTaskMap: IEntityTypeConfiguration<ServiceTask>
{
    public void Configure(EntityTypeBuilder<ServiceTask> builder)
    {
        builder.ToTable(nameof(ServiceTask));

        builder.Ignore(item => item.IsLocallyAdded);

        // Both links are one-way, and deleting the option or the level nulls the matching id on
        // the task, so the task row stays.
        builder
            .HasOne(si => si.ServiceOption)
            .WithMany()
            .HasForeignKey(si => si.ServiceOptionId)
            .OnDelete(DeleteBehavior.SetNull);

        builder
            .HasOne(si => si.ServiceLevel)
            .WithMany()
            .HasForeignKey(si => si.ServiceLevelId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
