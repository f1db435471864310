/*
 * Maps Area to its table with a key the database generates on insert, and ties each area to a
 * Classification whose deletion also deletes its areas.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies;
public class AreaMap : IEntityTypeConfiguration<Area>
{
    public void Configure(EntityTypeBuilder<Area> builder)
    {
        builder.ToTable("Area");
        builder.HasKey(g => g.Id);
        builder.Property(b => b.Id).ValueGeneratedOnAdd();

        builder.HasOne(g => g.Classification).WithMany(g => g.Areas).HasForeignKey(g => g.ClassificationId).OnDelete(DeleteBehavior.Cascade);

        // Children gets no column or relationship, so EF Core never saves or loads it.
        builder.Ignore(g => g.Children);
    }
}
