/*
 * Maps task price attributes to the "ServiceTaskPriceAttribute" table with IsLocallyAdded left
 * out, so that flag lives only in memory and is never saved or loaded.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Pricing;

namespace ServiceOrder.Storage.Mapping.Pricing
{
    public class ServiceTaskPriceAttributeMap : IEntityTypeConfiguration<ServiceTaskPriceAttribute>
    {
        public void Configure(EntityTypeBuilder<ServiceTaskPriceAttribute> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable("ServiceTaskPriceAttribute");
        }
    }
}
