/*
 * Maps client pricing rows without IsLocallyAdded and links each one to a service pricing, whose
 * ClientServicePricings collection is the other side. Deleting that pricing sets ServicePricingId
 * to null on its client rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Pricing;

namespace ServiceOrder.Storage.Mapping.Pricing
{
    public class ClientServicePricingMap : IEntityTypeConfiguration<ClientServicePricing>
    {
        public void Configure(EntityTypeBuilder<ClientServicePricing> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable("ClientServicePricing");

            builder.HasOne(c => c.ServicePricing)
                   .WithMany(company => company.ClientServicePricings)
                   .HasForeignKey(c => c.ServicePricingId)
                   .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
