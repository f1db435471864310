/*
 * Maps the Certification entity to the Certification table and sets nothing else, so its keys and
 * columns follow conventions or attributes.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Companies;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Companies
{
    class CertificationMap : IEntityTypeConfiguration<Certification>
    {
        public void Configure(EntityTypeBuilder<Certification> builder)
        {
            builder.ToTable("Certification");
        }
    }
}
