/*
 * Maps the ReportVariant entity to the ReportVariant table and sets nothing further, so other
 * settings come from conventions or attributes.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Reports;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Reports
{
    class ReportVariantMap : IEntityTypeConfiguration<ReportVariant>
    {
        public void Configure(EntityTypeBuilder<ReportVariant> builder)
        {
            builder.ToTable("ReportVariant");
        }
    }
}
