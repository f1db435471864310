/*
 * Maps ClientVendor to its table; its service orders are linked from the order side in
 * ServiceOrderMap, which cascades deletes.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Orders
{
    public class ClientVendorMap : IEntityTypeConfiguration<ClientVendor>
    {
        public void Configure(EntityTypeBuilder<ClientVendor> builder)
        {
            builder.ToTable("ClientVendor");
        }
    }
}
