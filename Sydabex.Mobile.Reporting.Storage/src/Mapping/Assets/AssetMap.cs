/*
 * Maps the Asset entity to the Asset table and links each asset to an optional pool and
 * department. When either parent is deleted, the link is cleared and the asset is kept.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Companies;
using Sydabex.Mobile.Reporting.Domain.Models.Assets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Assets
{
    public class AssetMap : IEntityTypeConfiguration<Asset>
    {
        public void Configure(EntityTypeBuilder<Asset> builder)
        {
            builder.ToTable("Asset");

            // SetNull means deleting a pool keeps its assets but sets their AssetPoolId to null.
            builder.HasOne(asset => asset.AssetPool)
                .WithMany(assetPool => assetPool.Assets)
                .HasForeignKey(asset => asset.AssetPoolId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(asset => asset.Department)
                .WithMany(department => department.Assets)
                .HasForeignKey(asset => asset.DepartmentId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
