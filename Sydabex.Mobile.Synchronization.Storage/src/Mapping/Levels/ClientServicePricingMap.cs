/*
 * Maps ClientServicePricing to the ClientServicePricing table for Entity Framework Core; only the
 * table name is configured, so everything else comes from conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels;

public class ClientServicePricingMap : IEntityTypeConfiguration<ClientServicePricing>
{
    public void Configure(EntityTypeBuilder<ClientServicePricing> builder) =>
        // Table Name
        _ = builder.ToTable("ClientServicePricing");
}
