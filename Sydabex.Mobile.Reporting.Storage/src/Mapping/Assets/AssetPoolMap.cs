/*
 * Maps the AssetPool entity to the AssetPool table; its link to assets is configured from the
 * asset side in AssetMap.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Assets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Assets
{
    public class AssetPoolMap : IEntityTypeConfiguration<AssetPool>
    {
        public void Configure(EntityTypeBuilder<AssetPool> builder)
        {
            builder.ToTable("AssetPool");
        }
    }
}
