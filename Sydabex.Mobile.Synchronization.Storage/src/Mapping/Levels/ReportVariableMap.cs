/*
 * Gives ReportVariable its ReportVariable table name in Entity Framework Core; no columns, keys or
 * relationships are configured beyond the conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels;

public class ReportVariableMap : IEntityTypeConfiguration<ReportVariable>
{
    public void Configure(EntityTypeBuilder<ReportVariable> builder)
        => // Table Name
        _ = builder.ToTable("ReportVariable");
}
