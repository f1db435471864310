using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Commons
{
    /// <summary>
    /// Class AddressMap.
    /// </summary>
    public class AddressMap : IEntityTypeConfiguration<Address>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Address> builder)
        {
            // Only the table name is set here, so the key, columns and relationships of Address
            // come from Entity Framework Core conventions. Renaming the table breaks existing
            // local SQLite stores.
            builder.ToTable("Address");
        }
    }
}
