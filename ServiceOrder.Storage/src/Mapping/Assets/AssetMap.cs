/*
 * Configures the Asset table, keeps LastSystemChangeReason out of the schema, and links each asset
 * to one Site and one Product through SiteId and ProductId. Neither principal exposes a collection
 * of assets.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Domain.Models.Catalog;
using ServiceOrderCommon.Domain.Models.Companies;

namespace ServiceOrder.Storage.Mapping.Assets
{
    internal class AssetMap : IEntityTypeConfiguration<Asset>
    {
        public void Configure(EntityTypeBuilder<Asset> builder)
        {
            // The table name is the class's short name, "Asset", so renaming the class changes the
            // table the model expects.
            builder.ToTable($"{typeof(Asset).Name}");
            // Ignored, so this value is neither written to nor read from the table.
            builder.Ignore(item => item.LastSystemChangeReason);


            builder.HasOne(asset => asset.Site)
                .WithMany()
                .HasForeignKey(asset => asset.SiteId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired();
            builder.HasOne(asset => asset.Product)
                .WithMany()
                .HasForeignKey(asset => asset.ProductId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired();
        }
    }
}
