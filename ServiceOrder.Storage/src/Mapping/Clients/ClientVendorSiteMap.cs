/*
 * Maps ClientVendorSite to a table of the same name; other properties follow EF Core conventions,
 * and IsLocallyAdded stays in memory only.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Clients;

namespace ServiceOrder.Storage.Mapping.Clients
{
    public class ClientVendorSiteMap : IEntityTypeConfiguration<ClientVendorSite>
    {
        public void Configure(EntityTypeBuilder<ClientVendorSite> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable($"{typeof(ClientVendorSite).Name}");
        }
    }
}
