/*
 * Maps Certification to the Certification table, with all other columns chosen by convention.
 */
using MeasurementCommon.Domain.Models.Certification;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Certifications
{
    internal class CertificationMap : IEntityTypeConfiguration<Certification>
    {
        public void Configure(EntityTypeBuilder<Certification> builder)
        {
            builder.ToTable("Certification");

            // IsLocallyAdded stays in memory and is never saved.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
