/*
 * Maps ServiceOption to its own table without IsLocallyAdded, with an optional ServiceGroup found
 * through ServiceGroupId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Core.Entities;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;

namespace ServiceOrder.Storage.Mapping.ServiceCapabilities;

public class ServiceOptionMap: IEntityTypeConfiguration<ServiceOption>
{
    public void Configure(EntityTypeBuilder<ServiceOption> builder)
    {
        builder.ToTable(nameof(ServiceOption));
        
        builder.Ignore(item => item.IsLocallyAdded);

        // Removing the group leaves the options in place with ServiceGroupId set to null.
        builder
            .HasOne(so => so.ServiceGroup)
            .WithMany()
            .HasForeignKey(so => so.ServiceGroupId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
