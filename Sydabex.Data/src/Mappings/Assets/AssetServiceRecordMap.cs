/*
 * Maps asset service records to the AssetServiceRecord table. Each record has a generated integer
 * Id and belongs to one asset, and deleting that asset removes its records. The map adds indexes
 * on the as-found result, the as-left result and the next service date, and caps the lengths of
 * the text fields that describe the asset and the service provider.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Assets
{
    public class AssetServiceRecordMap : IEntityTypeConfiguration<AssetServiceRecord>
    {
        public void Configure(EntityTypeBuilder<AssetServiceRecord> builder)
        {
            builder.ToTable("AssetServiceRecord");

            builder.HasKey(assetServiceRecord => assetServiceRecord.Id);

            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();

            // These three indexes are named explicitly and are not unique. Many records can share
            // the same result or the same next service date.
            builder.HasIndex(assetServiceRecord => assetServiceRecord.AsFoundResult)
                .HasName("IX_Asr_AsFoundResult");

            builder.HasIndex(assetServiceRecord => assetServiceRecord.AsLeftResult)
               .HasName("IX_Asr_AsLeftResult");

            // Indexing NextServiceDate supports queries that filter or sort records by when
            // service is next due.
            builder.HasIndex(assetServiceRecord => assetServiceRecord.NextServiceDate)
              .HasName("IX_NextServiceDate");
            
            // Cascade delete means that removing an asset also removes every service record it
            // owns.
            builder.HasOne(assetServiceRecord => assetServiceRecord.Asset)
                .WithMany(asset => asset.AssetServiceRecords)
                .HasForeignKey(assetServiceRecord => assetServiceRecord.AssetId)
                .OnDelete(DeleteBehavior.Cascade);

            // Each HasMaxLength sets the column width in the generated schema. The changed-value
            // columns use the same lengths as the original fields, for example 250 for AssetTag
            // and AssetTagChange and 400 for SerialNumber and SerialNumberChange.
            builder.Property(item => item.AssetTag).HasMaxLength(250);
            builder.Property(item => item.AssetUser).HasMaxLength(250);
            builder.Property(item => item.SerialNumberChange).HasMaxLength(400);
            builder.Property(item => item.AssetTagChange).HasMaxLength(250);
            builder.Property(item => item.AssetUserChange).HasMaxLength(250);
            builder.Property(item => item.SerialNumber).HasMaxLength(400);
            builder.Property(item => item.ProviderTechnician).HasMaxLength(100);
            builder.Property(item => item.ProviderPhone).HasMaxLength(50);
            builder.Property(item => item.ProviderCompany).HasMaxLength(200);
            builder.Property(item => item.ServiceLevel).HasMaxLength(100);
        }
    }
}
