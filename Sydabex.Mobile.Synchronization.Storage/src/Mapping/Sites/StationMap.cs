using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Sites
{
    /// <summary>
    /// Maps Station to the "Station" table; keys and columns follow EF Core conventions, so
    /// renaming the table here must match the existing local database.
    /// </summary>
    public class StationMap : IEntityTypeConfiguration<Station>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Station> builder)
        {
            //Table name mapping
            builder.ToTable(@"Station");
        }
    }
}
