using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class AssetAttributeMap.
    /// </summary>
    public class AssetAttributeMap : IEntityTypeConfiguration<AssetAttribute>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<AssetAttribute> builder)
        {
            // AssetAttribute is mapped only by table name. Key, columns and relationships come
            // from conventions, so renaming it separates the mapping from stored rows.
            builder.ToTable("AssetAttribute");
        }
    }
}
