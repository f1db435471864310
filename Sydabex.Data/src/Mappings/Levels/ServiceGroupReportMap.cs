/*
 * Maps the ServiceGroupReport table, which ties a service group, a company and a report definition
 * together. None of the three parents exposes a collection of these rows. Each link cascades, so
 * deleting any one parent deletes the matching report rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ServiceGroupReportMap : IEntityTypeConfiguration<ServiceGroupReport>
	{
		public void Configure(EntityTypeBuilder<ServiceGroupReport> builder)
		{
            builder.ToTable("ServiceGroupReport");

            builder.HasKey(s => s.Id);

            builder.HasOne(item => item.ServiceGroup)
                .WithMany()
                .HasForeignKey(serviceLevel => serviceLevel.ServiceGroupId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(item => item.Company)
                .WithMany()
                .HasForeignKey(serviceLevel => serviceLevel.CompanyId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(item => item.ReportDefinition)
                .WithMany()
                .HasForeignKey(serviceLevel => serviceLevel.ReportDefinitionId)
                .OnDelete(DeleteBehavior.Cascade);
        }
	}
}
