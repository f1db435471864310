/*
 * Maps service pricings to the "ServicePricing" table with IsLocallyAdded left out, so that flag
 * lives only in memory and is never saved or loaded.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Pricing;

namespace ServiceOrder.Storage.Mapping.Pricing
{
    public class ServicePricingMap : IEntityTypeConfiguration<ServicePricing>
    {
        public void Configure(EntityTypeBuilder<ServicePricing> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable("ServicePricing");
        }
    }
}
