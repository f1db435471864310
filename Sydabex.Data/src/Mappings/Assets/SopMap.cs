/*
 * Maps Sop entities to the Sop table with length limits on the text fields. Each SOP belongs to
 * one SopType and is deleted along with it. An SOP can also point to a base SOP, and the base SOP
 * lists its dependants as SubSops.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets
{
    public class SopMap : IEntityTypeConfiguration<Sop>
    {
        public void Configure(EntityTypeBuilder<Sop> builder)
        {
            builder.ToTable("Sop");

            builder.HasKey(sop => sop.Id);
            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();

            builder.Property(sop => sop.Code).HasMaxLength(100);
            builder.Property(sop => sop.Title).HasMaxLength(100);
            builder.Property(sop => sop.Author).HasMaxLength(100);
            builder.Property(sop => sop.Revision).HasMaxLength(100);
            // Details has no length limit, so it takes the provider's default unbounded string
            // column.
            builder.Property(sop => sop.Details);
            builder.Property(sop => sop.RevisionNotes).HasMaxLength(1024);
            builder.Property(sop => sop.ReviewerNotes).HasMaxLength(1024);
            builder.Property(sop => sop.ApproverNotes).HasMaxLength(1024);

            // Deleting a SopType deletes all of its SOPs.
            builder.HasOne(sop => sop.SopType)
                .WithMany(sopType => sopType.Sops)
                .HasForeignKey(sop => sop.SopTypeId)
                .OnDelete(DeleteBehavior.Cascade);

            // This is a self-reference within the Sop table. Deleting a base SOP keeps its
            // sub-SOPs and sets their BaseSopId to null, so BaseSopId must be nullable.
            builder.HasOne(sop => sop.BaseSop)
                .WithMany(sopType => sopType.SubSops)
                .HasForeignKey(sop => sop.BaseSopId)
                .OnDelete(DeleteBehavior.SetNull);

        }
    }
}
