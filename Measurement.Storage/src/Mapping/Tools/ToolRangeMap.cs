/*
 * Maps ToolRange to a single table. Its Tolerance value object is folded into the same row, the
 * range and reference values get fixed decimal shapes, and three properties stay out of the model.
 */
using MeasurementCommon.Domain.Models.Tools;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Database.Extensions;

namespace Measurement.Storage.Mapping.Tools
{
    internal class ToolRangeMap : IEntityTypeConfiguration<ToolRange>
    {
        public void Configure(EntityTypeBuilder<ToolRange> builder)
        {
            builder.ToTable("ToolRange");

            // As an owned type, the tolerance fields sit in ToolRange's own row under these column
            // names rather than in a table of their own.
            builder.OwnsOne<Tolerance>(item => item.Tolerance, mpt =>
            {
                mpt.Property(p => p.Minimum).HasColumnName("ToleranceMin");
                mpt.Property(p => p.Maximum).HasColumnName("ToleranceMax");
                mpt.Property(p => p.Precision).HasColumnName("Precision");
                mpt.Property(p => p.ResolutionCount).HasColumnName("ResolutionCount");
            });

            builder.Property(item => item.RangeMin)
                .HasPrecision(18, 6);

            builder.Property(item => item.RangeMax)
                .HasPrecision(18, 6);

            builder.Property(item => item.ReferenceValue)
                .HasPrecision(18, 6);

            builder.Property(item => item.Resolution)
                .HasPrecision(18, 6);

            // Scale 9 instead of 6 lets an uncertainty such as 0.000000125 be held whole, which
            // scale 6 could not do.
            builder.Property(item => item.Uncertainty)
                .HasPrecision(18, 9);

            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc);
        }
    }
}
