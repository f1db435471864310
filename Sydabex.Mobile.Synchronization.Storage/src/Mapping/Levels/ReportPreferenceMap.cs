/*
 * Maps ReportPreference to the ReportPreference table in Entity Framework Core, configuring
 * nothing else, so conventions decide its key, columns and relationships.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels;

public class ReportPreferenceMap : IEntityTypeConfiguration<ReportPreference>
{
    public void Configure(EntityTypeBuilder<ReportPreference> builder)
        => // Table Name
        _ = builder.ToTable("ReportPreference");
}
