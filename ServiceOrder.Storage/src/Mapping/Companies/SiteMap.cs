/*
 * Maps Site to a table named Site with conventional columns, leaving out IsLocallyAdded; AssetMap
 * links assets to these rows through SiteId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Companies;

namespace ServiceOrder.Storage.Mapping.Companies
{
    public class SiteMap : IEntityTypeConfiguration<Site>
    {
        public void Configure(EntityTypeBuilder<Site> builder)
        {
            builder.ToTable($"{typeof(Site).Name}");
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
