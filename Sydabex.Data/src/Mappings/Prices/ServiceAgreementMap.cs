/*
 * Maps ServiceAgreement to its own table with a store-generated key, a required vendor and an
 * optional contract.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Price;

namespace Sydabex.Data.Mappings.Prices
{
    public class ServiceAgreementMap : IEntityTypeConfiguration<ServiceAgreement>
    {
        public void Configure(EntityTypeBuilder<ServiceAgreement> builder)
        {
            builder.ToTable(nameof(ServiceAgreement));

            builder.HasKey(agreement => agreement.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            builder.Property(agreement => agreement.PoNumber)
                .HasMaxLength(100);

            // The vendor link is required: deleting a vendor deletes its agreements.
            builder.HasOne(a => a.ClientVendor)
                .WithMany(v => v.ServiceAgreements)
                .HasForeignKey(a => a.ClientVendorId)
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired(true);

            // Deleting a contract keeps its agreements and sets their ServiceContractId to null.
            // Deleting a vendor instead cascades to its agreements, then through
            // ServiceAgreementItemMap to their items, and through ServiceAgreementOptionMap to
            // those items' options.
            builder.HasOne(agreement => agreement.ServiceContract)
                .WithMany(serviceContract => serviceContract.ServiceAgreements)
                .HasForeignKey(agreement => agreement.ServiceContractId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired(false);
        }
    }
}
