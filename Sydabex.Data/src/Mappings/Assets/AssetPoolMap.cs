/*
 * Maps AssetPool with a key generated on insert, an owning Company and two optional links to
 * check-in and check-out SOP records. Deleting the company cascades to its pools, while deleting
 * an SOP only clears the pool's reference to it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets
{
    public class AssetPoolMap : IEntityTypeConfiguration<AssetPool>
    {
        public void Configure(EntityTypeBuilder<AssetPool> builder)
        {
            builder.ToTable("AssetPool");

            builder.HasKey(assetPool => assetPool.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Neither SOP link has an inverse collection, so CheckinSopId and CheckoutSopId each
            // form a separate relationship, even if both point at the same record.
            builder.HasOne(assetPool => assetPool.CheckinSop)
                .WithMany()
                .HasForeignKey(assetPool => assetPool.CheckinSopId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(assetPool => assetPool.CheckoutSop)
                .WithMany()
                .HasForeignKey(assetPool => assetPool.CheckoutSopId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(assetPool => assetPool.Company)
                .WithMany(company => company.AssetPools)
                .HasForeignKey(assetPool => assetPool.CompanyId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
