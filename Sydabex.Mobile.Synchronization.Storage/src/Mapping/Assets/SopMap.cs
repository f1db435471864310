using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class SopMap.
    /// </summary>
    public class SopMap : IEntityTypeConfiguration<Sop>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Sop> builder)
        {
            // Sop is mapped only by table name. Key, columns and relationships are left to
            // conventions, so the string must match the local table.
            builder.ToTable("Sop");
        }
    }
}
