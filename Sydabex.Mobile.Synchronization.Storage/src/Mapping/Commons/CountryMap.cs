using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Commons
{
    /// <summary>
    /// Class CountryMap.
    /// </summary>
    public class CountryMap : IEntityTypeConfiguration<Country>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Country> builder)
        {
            // Country gets an explicit table name. Everything else about the entity comes from
            // conventions, so renaming it here moves which SQLite table is read and written.
            builder.ToTable("Country");
        }
    }
}
