/*
 * Maps the Address entity to the Address table with a store-generated key. Each address links to
 * an optional country and an optional state, so removing either one keeps the address and leaves
 * it with a null reference.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Mappings.Commons
{
    public class AddressMap : IEntityTypeConfiguration<Address>
    {
        public void Configure(EntityTypeBuilder<Address> builder)
        {
            //Table
            builder.ToTable("Address");

            // Primary Key
            builder.HasKey(address => address.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Relations
            builder.HasOne(address => address.Country)
                .WithMany()
                .HasForeignKey(address => address.CountryId)
                .OnDelete(DeleteBehavior.SetNull);

            // The State navigation is keyed by StateProvinceId. WithMany() is called without a
            // collection, so a state has no navigation back to its addresses.
            builder.HasOne(address => address.State)
                .WithMany()
                .HasForeignKey(address => address.StateProvinceId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
