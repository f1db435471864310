using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Price;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Prices
{
    /// <summary>
    /// Maps Currency to the "Currency" table; keys and columns follow EF Core conventions, so
    /// renaming the table here must match the existing local database.
    /// </summary>
    public class CurrencyMap : IEntityTypeConfiguration<Currency>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Currency> builder)
        {
            //Table name mapping
            builder.ToTable(@"Currency");
        }
    }
}
