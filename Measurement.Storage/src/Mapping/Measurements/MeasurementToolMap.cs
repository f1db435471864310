/*
 * Maps MeasurementTool to its table, with a row-version check and two optional links whose targets
 * have no collection back to the tool.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Measurements
{
    internal class MeasurementToolMap : IEntityTypeConfiguration<MeasurementTool>
    {
        public void Configure(EntityTypeBuilder<MeasurementTool> builder)
        {
            builder.ToTable("MeasurementTool");

            // This check works the same as MeasurementSet's: updates fail if DataVersion changed
            // after the row was read.
            builder.Property(item => item.DataVersion)
                .IsRowVersion();

            // WithMany((string)null) means Tool has no collection of measurement tools; deleting
            // the tool sets ToolId to null.
            builder.HasOne(item => item.Tool)
                .WithMany((string)null)
                .HasForeignKey(item => item.ToolId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(item => item.MainMeasurementTool)
                .WithMany((string)null)
                .HasForeignKey(item => item.MainMeasurementToolId)
                .OnDelete(DeleteBehavior.SetNull);
            
            builder.Ignore(item => item.CreatedOnUtc);
        }
    }
}
