/*
 * Maps MeasurementField with a generated key and length-limited text columns, and gives it two
 * parents, a MeasurementSet and a MeasurementPoint, each of which deletes its fields when it is
 * deleted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Measurements;

namespace Sydabex.Data.Mappings.Measurements;

public class MeasurementFieldMap : IEntityTypeConfiguration<MeasurementField>
{
    public void Configure(EntityTypeBuilder<MeasurementField> builder)
    {
        builder.ToTable("MeasurementField");
        builder.HasKey(item => item.Id);
        builder.Property(item => item.Id).ValueGeneratedOnAdd();
        builder.Property(item => item.Name).HasMaxLength(100);
        builder.Property(item => item.DefaultValue).HasMaxLength(100);
        builder.Property(item => item.ValidValues).HasMaxLength(200);
        builder.HasOne(item => item.MeasurementSet)
            .WithMany(item => item.MeasurementFields)
            .HasForeignKey(item => item.MeasurementSetId)
            .OnDelete(DeleteBehavior.Cascade);
        // WithMany() without an argument means MeasurementPoint has no collection back to its
        // fields, yet the foreign key and cascade delete still exist.
        builder.HasOne(item => item.MeasurementPoint)
            .WithMany()
            .HasForeignKey(item => item.MeasurementPointId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
