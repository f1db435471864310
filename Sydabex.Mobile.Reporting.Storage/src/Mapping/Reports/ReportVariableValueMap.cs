/*
 * Maps ReportVariableValue to its table as the join between a report definition and a report
 * variable, so a value row is deleted when either of them is.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Reporting.Domain.Models.Reports;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Reports
{
    public sealed class ReportVariableValueMap : IEntityTypeConfiguration<ReportVariableValue>
    {
        public void Configure(EntityTypeBuilder<ReportVariableValue> builder)
        {
            builder.ToTable("ReportVariableValue");

            builder.HasOne(rvv => rvv.ReportDefinition)
                .WithMany(rd => rd.ReportVariableValues)
                .HasForeignKey(rvv => rvv.ReportDefinitionId)
                .OnDelete(DeleteBehavior.Cascade);

            // With two cascading relations, the value row goes away whichever parent is removed
            // first.
            builder.HasOne(rvv => rvv.ReportVariable)
                .WithMany(rv => rv.ReportVariableValues)
                .HasForeignKey(rvv => rvv.ReportVariableId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
