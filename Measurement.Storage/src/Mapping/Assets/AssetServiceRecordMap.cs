/*
 * Maps service records to their table, stores the Guid property in the UniqueId column, and ties
 * each record to exactly one asset.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Assets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Assets
{
    internal class AssetServiceRecordMap : IEntityTypeConfiguration<AssetServiceRecord>
    {
        public void Configure(EntityTypeBuilder<AssetServiceRecord> builder)
        {
            builder.ToTable("AssetServiceRecord");

            builder.Property(item => item.Guid).HasColumnName("UniqueId");
            // Ignoring UniqueId stops it from mapping by convention to a column of the same name,
            // so only Guid uses that column.
            builder.Ignore(item => item.UniqueId);

           // The link is marked required, so deleting an asset also deletes its records.
           builder.HasOne(cs => cs.Asset)
                .WithMany(asset => asset.AssetServiceRecords )
                .HasForeignKey(cs => cs.AssetId)
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            builder.Ignore(item => item.CreatedOnUtc);
            builder.Ignore(item => item.IsDeleted);
            builder.Ignore(item => item.IsInserted);
        }
    }
}
