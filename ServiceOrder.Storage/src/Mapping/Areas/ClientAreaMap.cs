/*
 * Maps ClientArea to its table with Id as the explicit primary key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Areas;

namespace ServiceOrder.Storage.Mapping.Areas
{
    public class ClientAreaMap : IEntityTypeConfiguration<ClientArea>
    {

        #region IEntityTypeConfiguration<ClientArea> Members

        public void Configure(EntityTypeBuilder<ClientArea> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable("ClientArea");

            // Declares the key explicitly, so the mapping does not rely on EF Core's Id naming
            // convention.
            builder.HasKey(clientArea => clientArea.Id);
        }
        #endregion
    }
}
