/*
 * Maps ServiceLevel to its own table without IsLocallyAdded and gives each level an optional
 * ServiceGroup through ServiceGroupId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Core.Entities;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;


namespace ServiceOrder.Storage.Mapping.ServiceCapabilities;

class ServiceLevelMap: IEntityTypeConfiguration<ServiceLevel>
{
    public void Configure(EntityTypeBuilder<ServiceLevel> builder)
    {
        builder.ToTable(nameof(ServiceLevel));
        
        builder.Ignore(item => item.IsLocallyAdded);

        // Deleting a ServiceGroup clears ServiceGroupId on its levels instead of deleting them.
        builder
            .HasOne(serviceLevel => serviceLevel.ServiceGroup)
            .WithMany()
            .HasForeignKey(serviceLevel => serviceLevel.ServiceGroupId)
            .OnDelete(DeleteBehavior.SetNull);

    }
}
