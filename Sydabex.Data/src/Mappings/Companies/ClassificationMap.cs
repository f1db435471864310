/*
 * Maps Classification to its table with a database-generated key. Its Areas collection is
 * configured from the Area side in AreaMap, so nothing about it appears here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies;
public class ClassificationMap : IEntityTypeConfiguration<Classification>
{
    public void Configure(EntityTypeBuilder<Classification> builder)
    {
        builder.ToTable("Classification");

        builder.HasKey(c => c.Id);
        builder.Property(b => b.Id).ValueGeneratedOnAdd();
    }
}
