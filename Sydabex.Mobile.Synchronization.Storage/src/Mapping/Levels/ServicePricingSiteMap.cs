/*
 * Maps ServicePricingSite to its table, with Id as the primary key and a value generated when a
 * row is added.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServicePricingSiteMap : IEntityTypeConfiguration<ServicePricingSite>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServicePricingSite> builder)
        {
            builder.ToTable("ServicePricingSite");

            // Declaring the key explicitly keeps Id as the primary key regardless of naming
            // conventions.
            builder.HasKey((curr) => curr.Id);

            // With ValueGeneratedOnAdd, an Id still at its type's default when the entity is added
            // counts as unset and receives a generated value.
            builder.Property(b => b.Id).ValueGeneratedOnAdd();
        }
    }
}
