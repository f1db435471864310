/*
 * Maps ReportDefinition to its table; its variable values are linked from the value side in
 * ReportVariableValueMap, which cascades deletes.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Reports;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Reports
{
    class ReportDefinitionMap : IEntityTypeConfiguration<ReportDefinition>
    {
        public void Configure(EntityTypeBuilder<ReportDefinition> builder)
        {
            builder.ToTable("ReportDefinition");
        }
    }
}
