/*
 * Maps AssetServiceRecord to its table, excluding three properties, capping the length of the text
 * columns, and linking each record to an asset and optionally to a schedule segment.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Domain.Models.Schedules;

namespace ServiceOrder.Storage.Mapping.Assets
{
    internal class AssetServiceRecordMap : IEntityTypeConfiguration<AssetServiceRecord>
    {

        #region IEntityTypeConfiguration<AssetServiceRecord> Members

        public void Configure(EntityTypeBuilder<AssetServiceRecord> builder)
        {
            builder.ToTable("AssetServiceRecord");

            // These flags and the timestamp exist only in memory, and a loaded record always has
            // their default values.
            builder.Ignore(item => item.CreatedOnUtc);
            builder.Ignore(item => item.IsDeleted);

            builder.Ignore(item => item.IsInserted);

            // The maximum lengths below shape the column types when the schema is built from this
            // model, for example nvarchar(250) for AssetTag on SQL Server.
            builder.Property(item => item.AssetTag)
                        .HasMaxLength(250);

            builder.Property(item => item.AssetUser)
                        .HasMaxLength(250);

            builder.Property(item => item.SerialNumber)
                        .HasMaxLength(400);

            builder.Property(item => item.ProviderPhone)
                        .HasMaxLength(50);

            builder.Property(item => item.ProviderCompany)
                        .HasMaxLength(200);

            builder.Property(item => item.ServiceLevel)
                        .HasMaxLength(100);

            builder.Property(item => item.ServiceLevelCode)
                        .HasMaxLength(50);

            // A record must have an asset, and deleting that asset deletes all of its service
            // records. WithMany() with no argument means Asset has no navigation back to these
            // records.
            builder.HasOne<Asset>(cs => cs.Asset)
                        .WithMany()
                        .HasForeignKey(cs => cs.AssetId)
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

            // The segment link is optional. Deleting a segment keeps the record and sets
            // ServiceScheduleSegmentId to null.
            builder.HasOne<ServiceScheduleSegment>(cs => cs.ServiceScheduleSegment)
                        .WithMany()
                        .HasForeignKey(cs => cs.ServiceScheduleSegmentId)
                        .OnDelete(DeleteBehavior.SetNull)
                        .IsRequired(false);
        }
        #endregion
    }
}
