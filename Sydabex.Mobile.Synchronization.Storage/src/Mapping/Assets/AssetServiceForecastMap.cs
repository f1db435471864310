/*
 * Maps AssetServiceForecast to its table with a composite key of asset and service schedule
 * segment, so each such pair can have at most one forecast row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class AssetServiceForecastMap.
    /// </summary>
    public class AssetServiceForecastMap : IEntityTypeConfiguration<AssetServiceForecast>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<AssetServiceForecast> builder)
        {
            builder.ToTable("AssetServiceForecast");

            builder.HasKey(item => new { item.AssetId, item.ServiceScheduleSegmentId });
            // Id is not part of the key, yet it is still set to get a value generated when a row
            // is inserted.
            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();
        }
    }
}
