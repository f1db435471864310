/*
 * Configures the MeasurementField table and links each field to both a MeasurementSet and a
 * MeasurementPoint. The field is deleted when either of those parents is deleted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Measurements;

public class MeasurementFieldMap : IEntityTypeConfiguration<MeasurementField>
{
    public void Configure(EntityTypeBuilder<MeasurementField> builder)
    {
        // Table Name
        _ = builder.ToTable("MeasurementField");
        
        // Fields show up in MeasurementSet.MeasurementFields and are deleted along with their set.
        _ = builder.HasOne(typeof(MeasurementSet), "MeasurementSet")
            .WithMany(nameof(MeasurementSet.MeasurementFields))
            .HasForeignKey(nameof(MeasurementField.MeasurementSetId))
            .OnDelete(DeleteBehavior.Cascade);

        // An empty WithMany() gives MeasurementPoint no collection of fields, so this link is
        // navigable only from the field.
        _ = builder.HasOne(typeof(MeasurementPoint), "MeasurementPoint")
            .WithMany()
            .HasForeignKey(nameof(MeasurementField.MeasurementPointId))
            .OnDelete(DeleteBehavior.Cascade);
    }
}
