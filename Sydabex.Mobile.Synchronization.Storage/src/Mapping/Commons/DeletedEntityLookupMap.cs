using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Commons
{
    /// <summary>
    /// Class DeletedEntityLookupMap.
    /// </summary>
    public class DeletedEntityLookupMap : IEntityTypeConfiguration<DeletedEntityLookup>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<DeletedEntityLookup> builder)
        {
            // DeletedEntityLookup keeps its own table. Key, columns and relationships come from
            // conventions, so changing the name loses access to rows already stored under this
            // table.
            builder.ToTable("DeletedEntityLookup");
        }
    }
}
