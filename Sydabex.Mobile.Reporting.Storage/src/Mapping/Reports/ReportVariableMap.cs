/*
 * Maps ReportVariable to its table; its variable values are linked from the value side in
 * ReportVariableValueMap, which cascades deletes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Reporting.Domain.Models.Reports;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Reports
{
    public sealed class ReportVariableMap : IEntityTypeConfiguration<ReportVariable>
    {
        public void Configure(EntityTypeBuilder<ReportVariable> builder)
        {
            builder.ToTable("ReportVariable");
        }
    }
}
