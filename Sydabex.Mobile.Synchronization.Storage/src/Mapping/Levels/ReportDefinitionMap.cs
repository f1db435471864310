/*
 * Points Entity Framework Core at the ReportDefinition table for ReportDefinition entities;
 * everything beyond the table name is left to conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels;

public class ReportDefinitionMap : IEntityTypeConfiguration<ReportDefinition>
{
    public void Configure(EntityTypeBuilder<ReportDefinition> builder)
        => // Table Name
        _ = builder.ToTable("ReportDefinition");
}
