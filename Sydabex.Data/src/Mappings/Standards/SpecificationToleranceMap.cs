/*
 * Maps the individual tolerances of a specification to their own table. Each row has an owned
 * tolerance stored in plain Minimum, Maximum, Precision and ResolutionCount columns and an
 * accuracy class of up to 100 characters.
 */
using Sydabex.Entities.Standards;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Standards
{
    public class SpecificationToleranceMap : IEntityTypeConfiguration<SpecificationTolerance>
    {
        public void Configure(EntityTypeBuilder<SpecificationTolerance> builder)
        {
            builder.ToTable("SpecificationTolerance");

            builder.HasKey(s => s.Id);

            builder.Property(s => s.Id)
                   .ValueGeneratedOnAdd();

            // This is the same column layout as the tolerance owned by Specification, so both
            // tables store these fields in one shape.
            builder.OwnsOne(item => item.Tolerance, st =>
            {
                st.Property(p => p.Minimum)
                    .HasColumnName("Minimum");
                st.Property(p => p.Maximum)
                    .HasColumnName("Maximum");
                st.Property(p => p.Precision)
                   .HasColumnName("Precision");
                st.Property(p => p.ResolutionCount)
                   .HasColumnName("ResolutionCount");
            });

            builder.Property(st => st.AccuracyClass)
                .HasMaxLength(100);

                // IsRequired makes SpecificationId mandatory, so a tolerance cannot be saved
                // without a specification, and deleting the specification deletes all its
                // tolerances.
                builder.HasOne(st => st.Specification)
                       .WithMany(st => st.SpecificationTolerances)
                       .HasForeignKey(st => st.SpecificationId)
                       .IsRequired()
                       .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
