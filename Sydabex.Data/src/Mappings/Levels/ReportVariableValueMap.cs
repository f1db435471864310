/*
 * Maps ReportVariableValue as the value a given report definition holds for a given report
 * variable, kept in its own table with a generated key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ReportVariableValueMap : IEntityTypeConfiguration<ReportVariableValue>
    {
        public void Configure(EntityTypeBuilder<ReportVariableValue> builder)
        {
            builder.ToTable("ReportVariableValue");
            builder.HasKey(rvv => rvv.Id);

            builder.Property(rvv => rvv.Id).ValueGeneratedOnAdd();
            // Both links cascade, so the value is removed when either the definition or the
            // variable is deleted.
            builder.HasOne<ReportDefinition>(rvv => rvv.ReportDefinition).WithMany(rd => rd.ReportVariableValues).HasForeignKey(rvv => rvv.ReportDefinitionId).OnDelete(DeleteBehavior.Cascade);
            builder.HasOne<ReportVariable>(rvv => rvv.ReportVariable).WithMany(rv => rv.ReportVariableValues).HasForeignKey(rvv => rvv.ReportVariableId).OnDelete(DeleteBehavior.Cascade);
        }
    }
}
