using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class AssetPoolMap.
    /// </summary>
    public class AssetPoolMap : IEntityTypeConfiguration<AssetPool>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<AssetPool> builder)
        {
            // AssetPool is mapped only by table name. Key, columns and relationships come from
            // conventions, so the name has to match the existing local table.
            builder.ToTable("AssetPool");
        }
    }
}
