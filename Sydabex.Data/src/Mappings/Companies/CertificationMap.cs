/*
 * Maps Certification to its table under a Company whose deletion cascades to it. It limits
 * CertificationName to 100 characters and indexes the expiry date and the public-visibility flag.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies;
public class CertificationMap : IEntityTypeConfiguration<Certification>
{
    public void Configure(EntityTypeBuilder<Certification> builder)
    {
        builder.ToTable("Certification");
        builder.HasKey(certificate => certificate.Id);
        builder.Property(b => b.Id).ValueGeneratedOnAdd();

        // The cascade continues into CertificationCapability, so removing a company deletes its
        // certifications and their capability rows together.
        builder.HasOne(certificate => certificate.Company).WithMany(certificate => certificate.Certifications).HasForeignKey(certificate => certificate.CompanyId).OnDelete(DeleteBehavior.Cascade);

        builder.Property(item => item.CertificationName).HasMaxLength(100);

        builder.HasIndex(asset => asset.ExpirationDate);
        builder.HasIndex(asset => asset.IsPubliclyVisible);
    }
}
