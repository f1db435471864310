using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class AssetAreaMap.
    /// </summary>
    public class AssetAreaMap : IEntityTypeConfiguration<AssetArea>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<AssetArea> builder)
        {
            // AssetArea is given only a table name. Key and columns follow Entity Framework Core
            // conventions, and the string has to match the existing local table.
            builder.ToTable("AssetArea");
        }
    }
}
