/*
 * Maps Asset to the Asset table, keeps several properties out of the database, and links each
 * asset to a site, a station and an environment. When any of those three parents is deleted, the
 * asset stays and its key to that parent is set to null.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Assets;
using MeasurementCommon.Domain.Models.Companies;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Assets
{
    internal class AssetMap : IEntityTypeConfiguration<Asset>
    {
        public void Configure(EntityTypeBuilder<Asset> builder)
        {
            builder.ToTable("Asset");

            builder.Ignore(item => item.IsInserted);
            // Ignored properties get no column, so values set on them are not saved and come back
            // as defaults after loading.
            builder.Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc).Ignore(item => item.LastSystemChangeReason).Ignore(item => item.SearchAssetTag).Ignore(item => item.SearchEquipmentId).Ignore(item => item.SearchSerialNumber);
            
            // Station and Environment are marked optional, but this link is not, so whether a site
            // is required follows from whether SiteId is nullable.
            builder.HasOne(asset => asset.Site)
                .WithMany(site => site.Assets)
                .HasForeignKey(asset => asset.SiteId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(asset => asset.Station)
                .WithMany(item => item.Assets)
                .HasForeignKey(asset => asset.StationId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired(false);

            // Environment lists its assets, so both navigations form one relationship.
            builder.HasOne(asset => asset.Environment)
                .WithMany(environment => environment.Assets)
                .HasForeignKey(asset => asset.EnvironmentId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired(false);
        }
    }
}
