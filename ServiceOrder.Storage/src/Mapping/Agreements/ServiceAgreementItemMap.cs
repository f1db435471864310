/*
 * Configures how Entity Framework Core maps ServiceAgreementItem to its table and links the item
 * to a service group.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Agreements;

namespace ServiceOrder.Storage.Mapping.Agreements
{
    internal sealed class ServiceAgreementItemMap : IEntityTypeConfiguration<ServiceAgreementItem>
    {

        #region IEntityTypeConfiguration<ServiceAgreementItem> Members

        public void Configure(EntityTypeBuilder<ServiceAgreementItem> builder)
        {
            // IsLocallyAdded lives only in memory and is never read from or written to the table.
            builder.Ignore(item => item.IsLocallyAdded);
            // The relationship below has no inverse collection on ServiceGroup. Deleting a group
            // sets ServiceGroupId to null on its items, so that key must be nullable.
            builder.ToTable("ServiceAgreementItem");

            // Relationships

            // cascade should be avoid because it will delete the items related to this agreement
            builder.HasOne(sai => sai.ServiceGroup)
                    .WithMany()
                    .HasForeignKey(sai => sai.ServiceGroupId)
                    .OnDelete(DeleteBehavior.SetNull);
        }

        #endregion
    }
}
