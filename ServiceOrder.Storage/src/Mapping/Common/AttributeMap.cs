/*
 * Maps the common Attribute entity to a table named Attribute; typeof(...).Name yields only the
 * short name, not the namespace-qualified one.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ServiceOrder.Storage.Mapping.Common
{
    public class AttributeMap : IEntityTypeConfiguration<ServiceOrderCommon.Domain.Models.Common.Attribute>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderCommon.Domain.Models.Common.Attribute> builder)
        {
            builder.ToTable($"{typeof(ServiceOrderCommon.Domain.Models.Common.Attribute).Name}");
        }
    }
}
