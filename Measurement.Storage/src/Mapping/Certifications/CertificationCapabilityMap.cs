/*
 * Maps CertificationCapability to its own table, with columns chosen by convention and one
 * property left out of storage.
 */
using MeasurementCommon.Domain.Models.Certification;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Certifications
{
    internal sealed class CertificationCapabilityMap : IEntityTypeConfiguration<CertificationCapability>
    {
        #region Methods

        public void Configure(EntityTypeBuilder<CertificationCapability> builder)
        {
            #region ToTable
            builder.ToTable("CertificationCapability");
            #endregion
            // Values of IsLocallyAdded are not saved, and loaded entities always start with its
            // default.
            builder.Ignore(item => item.IsLocallyAdded);
        }
        #endregion
    }
}
