/*
 * Maps ReportDefinition to its table with a generated key, links each definition to a company that
 * lists it in ReportDefinitions, and caps the ReportSection length.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ReportDefinitionMap : IEntityTypeConfiguration<ReportDefinition>
    {
        public void Configure(EntityTypeBuilder<ReportDefinition> builder)
        {
            builder.ToTable("ReportDefinition");
            builder.Property(sp => sp.Id);
            builder.HasKey(rd => rd.Id);

            builder.Property(rd => rd.Id).ValueGeneratedOnAdd();
            // Deleting a company removes its report definitions, which in turn cascades to their
            // variable values and variants as set in those maps.
            builder.HasOne<Company>(rd => rd.Company).WithMany(site => site.ReportDefinitions).HasForeignKey(rd => rd.CompanyId).OnDelete(DeleteBehavior.Cascade);

            // Stored with a 50-character limit rather than as unbounded text.
            builder.Property(rd => rd.ReportSection).HasMaxLength(50);
        }
    }
}
