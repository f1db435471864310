/*
 * Maps ServiceAgreementItem, a priced line of a service agreement, to its own table. Each item
 * must belong to one agreement. Its links to an asset, product, service level, service group and
 * service pricing are all optional, and each is cleared rather than cascaded when the target row
 * is deleted. Its three price columns use the money type.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Price;

namespace Sydabex.Data.Mappings.Prices
{
    public class ServiceAgreementItemMap : IEntityTypeConfiguration<ServiceAgreementItem>
    {
        public void Configure(EntityTypeBuilder<ServiceAgreementItem> builder)
        {
            builder.ToTable(nameof(ServiceAgreementItem));

            builder.HasKey(sai => sai.Id);
            builder.Property(ssso => ssso.Id).ValueGeneratedOnAdd();

            builder.Property(item => item.ListPrice)
                .HasColumnType("Money");
            builder.Property(item => item.SalePrice)
                .HasColumnType("Money");
            builder.Property(item => item.ContractPrice)
                .HasColumnType("Money");

            // The agreement link is required: deleting an agreement deletes its items.
            builder.HasOne(sai => sai.ServiceAgreement)
                .WithMany(serviceAgreement => serviceAgreement.ServiceAgreementItems)
                .HasForeignKey(sai => sai.ServiceAgreementId)
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired(true);

            // Deleting an asset leaves the item in place with AssetId set to null; the asset lists
            // its items through ServiceAgreementItems.
            builder.HasOne(sai => sai.Asset)
                .WithMany(asset => asset.ServiceAgreementItems)
                .HasForeignKey(sai => sai.AssetId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired(false);

            // Product, ServiceGroup and ServicePricing are mapped with WithMany() and no inverse
            // collection, so those rows cannot navigate back to the items that reference them.
            builder.HasOne(sai => sai.Product)
                .WithMany()
                .HasForeignKey(sai => sai.ProductId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired(false);

            builder.HasOne(sai => sai.ServiceLevel)
                .WithMany(lev => lev.ServiceAgreementItems)
                .HasForeignKey(sai => sai.ServiceLevelId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired(false);

            builder.HasOne(sai => sai.ServiceGroup)
                .WithMany()
                .HasForeignKey(sai => sai.ServiceGroupId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired(false);

            builder.HasOne(soi => soi.ServicePricing)
                .WithMany()
                .HasForeignKey(soi => soi.ServicePricingId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired(false);
        }
    }
}
