/*
 * Maps ReportVariable to its own table with a generated key and makes each variable belong to one
 * company, which lists it in ReportVariables.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ReportVariableMap : IEntityTypeConfiguration<ReportVariable>
    {
        public void Configure(EntityTypeBuilder<ReportVariable> builder)
        {
            builder.ToTable("ReportVariable");
            builder.HasKey(rv => rv.Id);

            builder.Property(rv => rv.Id).ValueGeneratedOnAdd();

            // Deleting the company deletes its variables, and through the ReportVariableValue
            // mapping their stored values too.
            builder.HasOne<Company>(rv => rv.Company).WithMany(site => site.ReportVariables).HasForeignKey(rv => rv.CompanyId).OnDelete(DeleteBehavior.Cascade);
        }
    }
}
