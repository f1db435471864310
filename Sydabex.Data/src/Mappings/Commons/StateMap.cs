/*
 * Maps State with a key generated on insert, a required Name and an optional Abbreviation of up to
 * 100 characters each, and links each state to a Country.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Mappings.Commons
{
    public class StateMap : IEntityTypeConfiguration<State>
    {
        public void Configure(EntityTypeBuilder<State> builder)
        {
            builder.ToTable("State");

            builder.HasKey(sp => sp.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            builder.Property(sp => sp.Name)
                .IsRequired()
                .HasMaxLength(100);

            builder.Property(sp => sp.Abbreviation)
                .HasMaxLength(100);

            // No OnDelete is set here, so EF Core uses its default. That default is cascade when
            // CountryId is required and client-side set-null when it is optional.
            builder.HasOne(sp => sp.Country)
                   .WithMany(c => c.States)
                   .HasForeignKey(sp => sp.CountryId);
        }
    }
}
