/*
 * Maps CertificationCapability as a row linking one Certification, one Technique and one
 * Parameter. Deleting any of the three deletes the row. RangeMin and RangeMax are each indexed on
 * their own.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies;
public class CertificationCapabilityMap : IEntityTypeConfiguration<CertificationCapability>
{
    public void Configure(EntityTypeBuilder<CertificationCapability> builder)
    {
        builder.ToTable("CertificationCapability");
        builder.HasKey(s => s.Id);
        builder.Property(b => b.Id).ValueGeneratedOnAdd();

        // Certification itself cascades from Company, so deleting a company removes its
        // certifications and then these capability rows.
        builder.HasOne(item => item.Certification).WithMany(item => item.CertificationCapabilities).HasForeignKey(item => item.CertificationId).OnDelete(DeleteBehavior.Cascade);
        builder.HasOne(item => item.Technique).WithMany(item => item.CertificationCapabilities).HasForeignKey(item => item.TechniqueId).OnDelete(DeleteBehavior.Cascade);
        builder.HasOne(item => item.Parameter).WithMany(item => item.CertificationCapabilities).HasForeignKey(item => item.ParameterId).OnDelete(DeleteBehavior.Cascade);

        // These are two separate non-unique single-column indexes rather than one composite index,
        // so repeated range values are allowed.
        builder.HasIndex(asset => asset.RangeMin);
        builder.HasIndex(asset => asset.RangeMax);
    }
}
