/*
 * Maps ServicePricingSite, a link row between one site and one service pricing, to its own table
 * with a store-generated key.
 */
using Sydabex.Entities.Price;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Prices
{
    public class ServicePricingSiteMap : IEntityTypeConfiguration<ServicePricingSite>
    {
        public void Configure(EntityTypeBuilder<ServicePricingSite> builder)
        {
            builder.ToTable(nameof(ServicePricingSite));

            builder.HasKey(curr => curr.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Deleting either the site or the service pricing deletes the link row, and neither
            // side has an inverse collection configured.
            builder.HasOne(item => item.Site)
                .WithMany()
                .HasForeignKey(item => item.SiteId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(item => item.ServicePricing)
                .WithMany()
                .HasForeignKey(item => item.ServicePricingId)
                .OnDelete(DeleteBehavior.Cascade);

        }
    }
}
