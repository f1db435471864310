using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Application;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Application
{
    /// <summary>
    /// Class SyncSettingsMap.
    /// </summary>
    public class SyncSettingsMap : IEntityTypeConfiguration<SyncSettings>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<SyncSettings> builder)
        {
            // SyncSettings is mapped only by table name, while the class is named SyncSettingsMap.
            // Key and columns come from conventions.
            builder.ToTable("SyncSettings");
        }
    }
}
