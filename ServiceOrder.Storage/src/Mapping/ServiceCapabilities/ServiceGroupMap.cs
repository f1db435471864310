/*
 * Maps ServiceGroup to a table of the same name and keeps IsLocallyAdded out of it; links to
 * groups are set up in the maps of the entities that point at it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Core.Entities;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;


namespace ServiceOrder.Storage.Mapping.ServiceCapabilities;

public class ServiceGroupMap: IEntityTypeConfiguration<ServiceGroup>
{
    public void Configure(EntityTypeBuilder<ServiceGroup> builder)
    {
        builder.ToTable(nameof(ServiceGroup));

 
        builder.Ignore(item => item.IsLocallyAdded);

   



    }
}
