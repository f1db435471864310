/*
 * Maps pricing sites to the "ServicePricingSite" table with IsLocallyAdded left out, so that flag
 * lives only in memory and is never saved or loaded.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Pricing;

namespace ServiceOrder.Storage.Mapping.Pricing
{
    public class ServicePricingSiteMap : IEntityTypeConfiguration<ServicePricingSite>
    {
        public void Configure(EntityTypeBuilder<ServicePricingSite> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable("ServicePricingSite");
        }
    }
}
