/*
 * Maps the AssetAttribute link entity to its own table, joining one Asset to one Attribute.
 * Deleting either end removes the link rows, and the in-memory IsLocallyAdded flag is not
 * persisted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Assets;
using System;

namespace ServiceOrder.Storage.Mapping.Assets
{
    public class AssetAttributeMap : IEntityTypeConfiguration<AssetAttribute>
    {
        public void Configure(EntityTypeBuilder<AssetAttribute> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable($"{typeof(AssetAttribute).Name}");


            // Paired with Asset.AssetAttributes, so an asset's collection is filled from these
            // rows by matching AssetId.
            builder.HasOne(item => item.Asset)
                .WithMany(item => item.AssetAttributes)
                .HasForeignKey(item => item.AssetId)
                .OnDelete(DeleteBehavior.Cascade);

            // WithMany() takes no lambda, so Attribute has no back-collection; links are reached
            // from the asset side only.
            builder.HasOne(item => item.Attribute)
                .WithMany()
                .HasForeignKey(item => item.AttributeId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
