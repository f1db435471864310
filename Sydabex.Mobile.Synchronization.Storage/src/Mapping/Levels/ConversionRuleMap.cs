/*
 * Sets the table name for ConversionRule in Entity Framework Core; with no other configuration,
 * its columns, key and relationships follow conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels;

public class ConversionRuleMap : IEntityTypeConfiguration<ConversionRule>
{
    public void Configure(EntityTypeBuilder<ConversionRule> builder)
        => // Table Name
        _ = builder.ToTable("ConversionRule");
}
