/*
 * Maps the AssetServiceSchedule entity to a table named AssetServiceSchedule.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Schedules
{
    /// <summary>
    /// Only the table name is set here; all other mapping comes from conventions.
    /// </summary>
    public class AssetServiceScheduleMap : IEntityTypeConfiguration<AssetServiceSchedule>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<AssetServiceSchedule> builder)
        {
            //Table name mapping
            builder.ToTable(@"AssetServiceSchedule");
        }
    }
}
