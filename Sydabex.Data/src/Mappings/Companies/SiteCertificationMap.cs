/*
 * Sets only the SiteCertification table name, leaving its key, columns and relations to EF Core
 * conventions and to any attributes on the entity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class SiteCertificationMap : IEntityTypeConfiguration<SiteCertification>
    {
        public void Configure(EntityTypeBuilder<SiteCertification> builder)
        {

            // Tabla
            builder.ToTable("SiteCertification");

        }
    }
}
