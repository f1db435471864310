/*
 * Maps ServiceOrderAssignment to a table named after the class; no keys or relationships are set
 * here, so EF Core conventions decide them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderAssignmentMap : IEntityTypeConfiguration<ServiceOrderAssignment>
{
    public void Configure(EntityTypeBuilder<ServiceOrderAssignment> builder)
    {
        builder.ToTable(nameof(ServiceOrderAssignment));
    }
}
