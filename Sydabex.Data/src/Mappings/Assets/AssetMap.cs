/*
 * Maps Asset to its table with a key generated on insert, seven parent relationships and limits on
 * its string columns. Deleting a Product or Site removes its assets outright. Deleting a pool,
 * environment, custodian, department or station leaves the assets in place and clears the matching
 * foreign key to null. Eleven single-column, non-unique indexes cover identifiers, names,
 * descriptions, dates, Criticality and Condition.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets
{
    public class AssetMap : IEntityTypeConfiguration<Asset>
    {
        public void Configure(EntityTypeBuilder<Asset> builder)
        {
            builder.ToTable("Asset");

            builder.HasKey(asset => asset.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // WithMany() with no argument gives Product no collection of its assets, yet deleting
            // a Product still cascades to every asset that points at it.
            builder.HasOne(asset => asset.Product)
                   .WithMany()
                   .HasForeignKey(s => s.ProductId)
                   .OnDelete(DeleteBehavior.Cascade);

            // Site does expose its assets through Site.Assets. Together with the Product cascade,
            // this gives an asset two delete paths that each remove it.
            builder.HasOne(asset => asset.Site)
                .WithMany(site => site.Assets)
                .HasForeignKey(asset => asset.SiteId)
                .OnDelete(DeleteBehavior.Cascade);

            // From here on each link uses SetNull. For example, deleting a pool that holds three
            // assets keeps all three rows, with AssetPoolId set to null on each.
            builder.HasOne(asset => asset.AssetPool)
                .WithMany(assetPool => assetPool.Assets)
                .HasForeignKey(asset => asset.AssetPoolId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(asset => asset.Environment)
               .WithMany(environment => environment.Assets)
               .HasForeignKey(asset => asset.EnvironmentId)
               .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(asset => asset.Custodian)
                .WithMany(custodian => custodian.Assets)
                .HasForeignKey(asset => asset.CustodianId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(asset => asset.Department)
                .WithMany(department => department.Assets)
                .HasForeignKey(asset => asset.DepartmentId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(asset => asset.Station)
               .WithMany(station => station.Assets)
               .HasForeignKey(asset => asset.StationId)
               .OnDelete(DeleteBehavior.SetNull);

            // These indexes are plain and non-unique. The schema therefore accepts two assets with
            // the same tag, serial number, legacy identifier or equipment id.
            builder.HasIndex(asset => asset.AssetTag);
            builder.HasIndex(asset => asset.AssetUser);
            builder.HasIndex(asset => asset.SerialNumber);
            builder.HasIndex(asset => asset.LegacyIdentifier);
            builder.HasIndex(asset => asset.EquipmentId);
            builder.HasIndex(asset => asset.AssetName);
            builder.HasIndex(asset => asset.AssetDescription);
            builder.HasIndex(asset => asset.RetirmentDate);
            builder.HasIndex(asset => asset.Criticality);
            builder.HasIndex(asset => asset.Condition);
            builder.HasIndex(asset => asset.PurchaseDate);

            // The max lengths size the string columns. A longer value fails on save wherever the
            // provider enforces the column size, and EF Core does not trim it beforehand.
            builder.Property(item => item.SerialNumber)
                .HasMaxLength(400);

            builder.Property(item => item.AssetTag)
                .HasMaxLength(200);

            builder.Property(item => item.AssetUser)
                .HasMaxLength(250);

            builder.Property(item => item.LegacyIdentifier)
                .HasMaxLength(100);

            builder.Property(item => item.EquipmentId)
               .HasMaxLength(200);

            // AssetName, AssetDescription and AssetMaker share the 450-character limit. Of the
            // three, only AssetName and AssetDescription are indexed above.
            builder.Property(p => p.AssetName)
                .HasMaxLength(450);

            builder.Property(p => p.AssetDescription)
                .HasMaxLength(450);

            builder.Property(p => p.AssetMaker)
                .HasMaxLength(450);

            builder.Property(item => item.Location)
               .HasMaxLength(100);

            // Location, ImagePath and RetirmentReason are limited in size but have no index.
            builder.Property(item => item.ImagePath)
                .HasMaxLength(200);

            builder.Property(item => item.RetirmentReason)
                .HasMaxLength(100);
        }
    }
}
