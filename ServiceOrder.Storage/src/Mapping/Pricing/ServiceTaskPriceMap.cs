/*
 * Maps task prices with IsLocallyAdded left out and three one-way links: to a service pricing, a
 * service type and a service task. None of the three exposes a collection back to the prices.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Pricing;

namespace ServiceOrder.Storage.Mapping.Pricing
{
    public class ServiceTaskPriceMap : IEntityTypeConfiguration<ServiceTaskPrice>
    {
        public void Configure(EntityTypeBuilder<ServiceTaskPrice> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable("ServiceTaskPrice");
            // Deleting any of the three targets sets the matching key to null, so a price row
            // outlives the pricing, type or task it referred to.
            builder.HasOne(sip => sip.ServicePricing)
                .WithMany()
                .HasForeignKey(sip => sip.ServicePricingId)
                .OnDelete(DeleteBehavior.SetNull);
            builder.HasOne(sip => sip.ServiceType)
                .WithMany()
                .HasForeignKey(sip => sip.ServiceTypeId)
                .OnDelete(DeleteBehavior.SetNull);
            builder.HasOne(sip => sip.ServiceTask)
                .WithMany()
                .HasForeignKey(sip => sip.ServiceTaskId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
