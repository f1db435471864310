/*
 * Maps asset service forecasts to the AssetServiceForecast table. Each row ties an asset to a
 * service schedule segment, and it can also be linked to a service record. Deleting any of the
 * three parents removes the forecast rows that depend on it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Schedules;

namespace Sydabex.Data.Mappings.Assets
{
    public class AssetServiceForecastMap : IEntityTypeConfiguration<AssetServiceForecast>
    {
        public void Configure(EntityTypeBuilder<AssetServiceForecast> builder)
        {
            builder.ToTable("AssetServiceForecast");

            // The primary key is the pair (AssetId, ServiceScheduleSegmentId), so an asset can
            // hold at most one forecast per segment. Saving a second forecast with the same pair
            // fails with a key conflict.
            builder.HasKey(item => new
            {
                item.AssetId,
                item.ServiceScheduleSegmentId
            });
          
            // Id is not part of the key, but the database still fills it in on insert.
            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();

            builder.HasOne(item => item.ServiceScheduleSegment)
                .WithMany(item => item.AssetServiceForecasts)
                .HasForeignKey(item => item.ServiceScheduleSegmentId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(item => item.Asset)
                .WithMany(item => item.AssetServiceForecasts)
                .HasForeignKey(item => item.AssetId)
                .OnDelete(DeleteBehavior.Cascade);

            // Deleting a service record also deletes every forecast that points at it.
            builder.HasOne(item => item.AssetServiceRecord)
           .WithMany(item => item.AssetServiceForecasts)
           .HasForeignKey(item => item.AssetServiceRecordId)
           .OnDelete(DeleteBehavior.Cascade);

        }
    }
}
