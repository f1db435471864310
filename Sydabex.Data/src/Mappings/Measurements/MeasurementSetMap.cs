/*
 * Maps MeasurementSet with a generated key and four parent links: tool type, default parameter,
 * technique and measurement batch. Tool type and batch own the set, so deleting either removes it,
 * while parameter and technique are optional references that are cleared instead. It also bounds
 * MeasurementName and adds two named non-unique indexes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Measurements;

namespace Sydabex.Data.Mappings.Measurements
{
    public class MeasurementSetMap : IEntityTypeConfiguration<MeasurementSet>
    {
        public void Configure(EntityTypeBuilder<MeasurementSet> builder)
        {
            builder.ToTable("MeasurementSet");
            builder.HasKey(item => item.Id);

            builder.Property(item => item.Id).ValueGeneratedOnAdd();

            builder.HasOne<ToolType>(item => item.ToolType)
                .WithMany(item => item.MeasurementSets)
                .HasForeignKey(item => item.ToolTypeId)
                .OnDelete(DeleteBehavior.Cascade);

            // SetNull leaves the set in place with no default parameter, so DefaultParameterId has
            // to be nullable; the same holds for TechniqueId below.
            builder.HasOne<Parameter>(item => item.DefaultParameter)
                .WithMany(item => item.MeasurementSets)
                .HasForeignKey(item => item.DefaultParameterId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne<Technique>(item => item.Technique)
                .WithMany(item => item.MeasurementSets)
                .HasForeignKey(item => item.TechniqueId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne<MeasurementBatch>(item => item.MeasurementBatch)
                .WithMany(item => item.MeasurementSets)
                .HasForeignKey(item => item.MeasurementBatchId)
                .OnDelete(DeleteBehavior.Cascade);

            // The 200-character limit keeps the name column bounded, and the index on the next
            // line is built over it.
            builder.Property(item => item.MeasurementName).HasMaxLength(200);
            // Both indexes carry fixed names instead of generated ones; neither is unique, so
            // repeated names or decimal-place values are allowed.
            builder.HasIndex(item => item.MeasurementName).HasName("IX_MeasurementName");
            builder.HasIndex(item => item.DecimalPlacesLogic).HasName("IX_DecimalPlacesLogic");
        }
    }
}
