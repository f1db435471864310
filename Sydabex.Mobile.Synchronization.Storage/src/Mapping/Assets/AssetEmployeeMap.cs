using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class AssetEmployeeMap.
    /// </summary>
    public class AssetEmployeeMap : IEntityTypeConfiguration<AssetEmployee>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<AssetEmployee> builder)
        {
            // AssetEmployee gets an explicit table name. Everything else is inferred by
            // convention, so the string must match the table in the local SQLite file.
            builder.ToTable("AssetEmployee");
        }
    }
}
