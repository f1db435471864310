/*
 * Maps EmployeeToolSelection to its table with optional links to a Parameter and a Tool, and keeps
 * both timestamps out of storage.
 */
using MeasurementCommon.Domain.Models;
using MeasurementCommon.Domain.Models.Tools;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Tools
{
    internal sealed class EmployeeToolSelectionMap : IEntityTypeConfiguration<EmployeeToolSelection>
    {
        public void Configure(EntityTypeBuilder<EmployeeToolSelection> builder)
        {
            builder.ToTable("EmployeeToolSelection");

            // WithMany() with no navigation adds no collection on Parameter. Deleting the
            // Parameter clears ParameterId instead of deleting the selection, and the Tool link
            // below behaves the same way.
            builder.HasOne<Parameter>(soi => soi.Parameter)
                .WithMany()
                .HasForeignKey(soi => soi.ParameterId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne<Tool>(soi => soi.Tool)
                .WithMany()
                .HasForeignKey(soi => soi.ToolId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.Ignore(item => item.CreatedOnUtc);
            builder.Ignore(item => item.UpdatedOnUtc);
        }
    }
}
