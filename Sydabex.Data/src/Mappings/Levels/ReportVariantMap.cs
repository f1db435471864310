/*
 * Maps ReportVariant to its table with a generated key, binding each variant to a report
 * definition and optionally to a client vendor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ReportVariantMap : IEntityTypeConfiguration<ReportVariant>
    {
        public void Configure(EntityTypeBuilder<ReportVariant> builder)
        {
            builder.ToTable("ReportVariant");
            builder.HasKey(rv => rv.Id);

            builder.Property(rv => rv.Id).ValueGeneratedOnAdd();

            // A variant cannot outlive its definition: deleting the definition deletes it.
            builder.HasOne<ReportDefinition>(rv => rv.ReportDefinition).WithMany(rd => rd.ReportVariants).HasForeignKey(rv => rv.ReportDefinitionId).OnDelete(DeleteBehavior.Cascade);
            // Deleting the client vendor only clears ClientVendorId, leaving the variant in place
            // without a client.
            builder.HasOne<ClientVendor>(rv => rv.ClientVendor).WithMany(cv => cv.ReportVariants).HasForeignKey(rv => rv.ClientVendorId).OnDelete(DeleteBehavior.SetNull);
        }
    }
}
