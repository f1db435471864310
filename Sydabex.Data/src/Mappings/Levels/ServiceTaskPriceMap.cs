/*
 * Maps ServiceTaskPrice, which ties a ServicePricing to a ServiceTask and, through a link that can
 * be cleared, to a ServiceType.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels;

public class ServiceTaskPriceMap : IEntityTypeConfiguration<ServiceTaskPrice>
{
    public void Configure(EntityTypeBuilder<ServiceTaskPrice> builder)
    {
        builder.ToTable("ServiceTaskPrice");
        builder.HasKey(sip => sip.Id);
        builder.Property(sip => sip.Id).ValueGeneratedOnAdd();


        // The collection on ServicePricing is named ServiceItemPrices. Deleting the pricing or the
        // task deletes these prices and, through ServiceTaskPriceAttributeMap, their attributes.
        builder.HasOne(sip => sip.ServicePricing).WithMany(sp => sp.ServiceItemPrices).HasForeignKey(sip => sip.ServicePricingId).OnDelete(DeleteBehavior.Cascade);
        // Deleting a ServiceType keeps the prices and clears ServiceTypeId, so that column must
        // accept null.
        builder.HasOne(sip => sip.ServiceType).WithMany(st => st.ServiceTaskPrices).HasForeignKey(sip => sip.ServiceTypeId).OnDelete(DeleteBehavior.SetNull);
        builder.HasOne(sip => sip.ServiceTask).WithMany(si => si.ServiceTaskPrices).HasForeignKey(sip => sip.ServiceTaskId).OnDelete(DeleteBehavior.Cascade);
    }
}
