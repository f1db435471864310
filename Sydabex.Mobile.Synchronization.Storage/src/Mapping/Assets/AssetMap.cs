/*
 * Maps the Asset entity to the Asset table and ties each asset to one site through SiteId, with
 * the site holding the inverse Assets collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class AssetMap.
    /// </summary>
    public class AssetMap : IEntityTypeConfiguration<Asset>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Asset> builder)
        {
            builder.ToTable("Asset");

            // Cascade means deleting a site also deletes its assets, and the cascades in ToolMap
            // and AssetServiceRecordMap carry that on to their tools and service records.
            builder
                .HasOne(item => item.Site)
                .WithMany(item => item.Assets)
                .HasForeignKey(item => item.SiteId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
