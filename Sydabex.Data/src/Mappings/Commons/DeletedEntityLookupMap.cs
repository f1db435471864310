/*
 * Maps DeletedEntityLookup with a key generated on insert and an EntityName column of at most 200
 * characters. A non-unique index on EntityName allows many rows to share the same name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Mappings.Commons
{
    public class DeletedEntityLookupMap : IEntityTypeConfiguration<DeletedEntityLookup>
    {
        public void Configure(EntityTypeBuilder<DeletedEntityLookup> builder)
        {
            builder.ToTable("DeletedEntityLookup");

            builder.HasKey(item => item.Id);
            builder.Property(item => item.Id).ValueGeneratedOnAdd();

            builder.Property(item => item.EntityName)
                .HasMaxLength(200);

            builder.HasIndex(item => item.EntityName);
        }
    }
}
