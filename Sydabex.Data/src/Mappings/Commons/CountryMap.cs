/*
 * Maps Country with a key generated on insert, a required Name of up to 100 characters, and ISO
 * code columns sized to two and three characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Mappings.Commons
{
    public class CountryMap : IEntityTypeConfiguration<Country>
    {
        public void Configure(EntityTypeBuilder<Country> builder)
        {
            builder.ToTable("Country");

            builder.HasKey(c => c.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            builder.Property(c => c.Name)
                .IsRequired()
                .HasMaxLength(100);

            // The ISO code columns are not marked required, so a country can be saved without
            // them. Their lengths are upper bounds only and are not enforced as exact lengths.
            builder.Property(c => c.TwoLetterIsoCode)
                .HasMaxLength(2);

            builder.Property(c => c.ThreeLetterIsoCode)
                .HasMaxLength(3);
        }
    }
}
