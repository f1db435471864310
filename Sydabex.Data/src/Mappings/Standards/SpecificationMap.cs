/*
 * Maps specifications to their own table. Each belongs to both a parameter and a standard, carries
 * an owned tolerance stored in the same row, and has a fixed decimal scale for its resolution and
 * range bounds.
 */
using Sydabex.Database.Extensions;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Standards;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Standards
{
    public class SpecificationMap : IEntityTypeConfiguration<Specification>
    {
        public void Configure(EntityTypeBuilder<Specification> builder)
        {
            builder.ToTable("Specification");

            builder.HasKey(s => s.Id);

            builder.Property(s => s.Id)
                   .ValueGeneratedOnAdd();

            // The owned tolerance columns are renamed to Minimum, Maximum, Precision and
            // ResolutionCount instead of the default names prefixed with Tolerance_.
            // SpecificationToleranceMap uses the same names.
            builder.OwnsOne(item => item.Tolerance, s =>
            {
                s.Property(p => p.Minimum)
                    .HasColumnName("Minimum");
                s.Property(p => p.Maximum)
                    .HasColumnName("Maximum");
                s.Property(p => p.Precision)
                   .HasColumnName("Precision");
                s.Property(p => p.ResolutionCount)
                   .HasColumnName("ResolutionCount");
            });


            // Precision 18 with scale 6 allows twelve integer digits, so 0.000001 is the smallest
            // nonzero resolution that can be stored.
            builder.Property(m => m.Resolution).HasPrecision(18, 6);

            builder.Property(m => m.RangeMin).HasPrecision(18, 6);

            builder.Property(m => m.RangeMax).HasPrecision(18, 6);

            builder.Property(item => item.FunctionName)
                .HasMaxLength(200);

            // Deleting either the parameter or the standard deletes the specification, and with it
            // its SpecificationTolerances.
            builder.HasOne(spec => spec.Parameter)
                .WithMany(standart => standart.Specifications)
                .HasForeignKey(spec => spec.ParameterId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(spec => spec.Standard)
                   .WithMany(sGroup => sGroup.Specifications)
                   .HasForeignKey(spec => spec.StandardId)
                   .OnDelete(DeleteBehavior.Cascade);

            builder.Property(item => item.IsMultiTolerance)
                .HasColumnName("IsMultiTolerance");
        }
    }
}
