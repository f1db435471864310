/*
 * Maps MeasurementSet to its table, with optimistic concurrency, two optional parent links, and
 * fixed decimal precision on eight tolerance values. DataVersion is checked whenever a set is
 * updated. Clearing a tool type or batch leaves its sets in place with a null key.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Domain.Models.Tools;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;
using Sydabex.Database.Extensions;
using MeasurementCommon.Domain.Models.ServiceCapabilities;

namespace Measurement.Storage.Mapping.Measurements
{
    internal class MeasurementSetMap : IEntityTypeConfiguration<MeasurementSet>
    {
        public void Configure(EntityTypeBuilder<MeasurementSet> builder)
        {
            builder.ToTable("MeasurementSet");

            // As a row version, DataVersion is set by the database on every insert and update. EF
            // Core adds its original value to the WHERE clause of updates and deletes, so a row
            // changed by someone else since it was loaded makes SaveChanges throw a concurrency
            // exception.
            builder.Property(item => item.DataVersion)
                .IsRowVersion();

            // A deleted tool type leaves its sets in place with ToolTypeId set to null.
            builder.HasOne(item => item.ToolType)
                .WithMany(item => item.MeasurementSets)
                .HasForeignKey(item => item.ToolTypeId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(item => item.MeasurementBatch)
                .WithMany(item => item.MeasurementSets)
                .HasForeignKey(item => item.MeasurementBatchId)
                .OnDelete(DeleteBehavior.SetNull);

            // Each value is stored as decimal(18,6): up to 12 digits before the point and 6 after.
            // For example, 1.2345678 keeps only six places (1.234568 where the provider rounds),
            // and 10^12 or more does not fit.
            builder.Property(item => item.AcceptableError)
                .HasPrecision(18, 6);
                
            builder.Property(item => item.SignificantOot)
                .HasPrecision(18, 6);

            builder.Property(item => item.AdjustmentThreshold)
                .HasPrecision(18, 6);

            builder.Property(item => item.AcceptableCv)
                .HasPrecision(18, 6);
            
            builder.Property(item => item.AcceptableTar)
                .HasPrecision(18, 6);
            
            builder.Property(item => item.AcceptableTur)
                .HasPrecision(18, 6);
            
            builder.Property(item => item.AcceptableMin)
                .HasPrecision(18, 6);
            
            builder.Property(item => item.AcceptableMax)
                .HasPrecision(18, 6);

            // ExcelFormName and SectionGuid get no columns, so they are not saved or loaded.
            builder.Ignore(item => item.ExcelFormName);
            builder.Ignore(item => item.SectionGuid);
        }
    }
}
