/*
 * Maps ServiceAgreement to the ServiceAgreement table with the default conventions, apart from one
 * excluded property.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Agreements;

namespace ServiceOrder.Storage.Mapping.Agreements
{
    public class ServiceAgreementMap : IEntityTypeConfiguration<ServiceAgreement>
    {

        #region IEntityTypeConfiguration<ServiceAgreement> Members

        public void Configure(EntityTypeBuilder<ServiceAgreement> builder)
        {
            builder.ToTable("ServiceAgreement");

            // IsLocallyAdded is kept in memory only and has no column.
            builder.Ignore(item => item.IsLocallyAdded);
        }

        #endregion
    }
}
