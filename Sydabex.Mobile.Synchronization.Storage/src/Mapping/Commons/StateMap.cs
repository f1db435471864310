using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Commons
{
    /// <summary>
    /// Class StateMap.
    /// </summary>
    public class StateMap : IEntityTypeConfiguration<State>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<State> builder)
        {
            // State gets an explicit table name. Columns and keys come from conventions, so
            // changing the name points the entity at a different table.
            builder.ToTable("State");
        }
    }
}
