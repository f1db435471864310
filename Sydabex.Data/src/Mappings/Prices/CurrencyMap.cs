/*
 * Maps Currency to its own table with a store-generated key and length limits on its text columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Price;

namespace Sydabex.Data.Mappings.Prices
{
    public class CurrencyMap : IEntityTypeConfiguration<Currency>
    {
        public void Configure(EntityTypeBuilder<Currency> builder)
        {
            builder.ToTable(nameof(Currency));

            builder.HasKey(curr => curr.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            builder.Property(item => item.IsoSymbol)
                .HasMaxLength(5);
            // The index on IsoSymbol is not unique, so the schema allows duplicate symbols.
            builder.HasIndex(item => item.IsoSymbol);

            builder.Property(item => item.Name)
                .HasMaxLength(100);

            builder.Property(item => item.Culture)
                .HasMaxLength(11);

        }
    }
}
