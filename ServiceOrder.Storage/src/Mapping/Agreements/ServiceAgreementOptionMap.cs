/*
 * Maps ServiceAgreementOption to its table and ties each option to its agreement item.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Agreements;

namespace ServiceOrder.Storage.Mapping.Agreements
{
    public class ServiceAgreementOptionMap : IEntityTypeConfiguration<ServiceAgreementOption>
    {

        #region IEntityTypeConfiguration<ServiceAgreementOption> Members

        public void Configure(EntityTypeBuilder<ServiceAgreementOption> builder)
        {
            builder.Ignore(item => item.IsLocallyAdded);
            // The relationship below has the item list its options through
            // ServiceAgreementOptions. Deleting an item sets ServiceAgreementItemId to null on its
            // options instead of deleting them, so the options outlive their item.
            builder.ToTable("ServiceAgreementOption");

            // Relationships

            builder.HasOne(sao => sao.ServiceAgreementItem)
                    .WithMany(sss => sss.ServiceAgreementOptions)
                    .HasForeignKey(sao => sao.ServiceAgreementItemId)
                    .OnDelete(DeleteBehavior.SetNull);
        }

        #endregion
    }
}
