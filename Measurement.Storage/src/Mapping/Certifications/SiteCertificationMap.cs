/*
 * Maps SiteCertification to the SiteCertification table, with all other columns chosen by
 * convention.
 */
using MeasurementCommon.Domain.Models.Certification;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Certifications
{
    internal class SiteCertificationMap : IEntityTypeConfiguration<SiteCertification>
    {
        public void Configure(EntityTypeBuilder<SiteCertification> builder)
        {
            builder.ToTable("SiteCertification");
            // IsLocallyAdded has no column, so its value does not survive a save and reload.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
