using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class AssetStandardMap.
    /// </summary>
    public class AssetStandardMap : IEntityTypeConfiguration<AssetStandard>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<AssetStandard> builder)
        {
            // AssetStandard gets only a table name. Key and columns follow conventions, so
            // renaming it detaches the entity from rows already in the store.
            builder.ToTable("AssetStandard");
        }
    }
}
