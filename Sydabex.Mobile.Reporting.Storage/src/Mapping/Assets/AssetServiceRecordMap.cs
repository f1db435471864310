/*
 * Maps the AssetServiceRecord entity to the AssetServiceRecord table; its link to service order
 * items is configured from the item side in ServiceOrderItemMap.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Assets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Assets
{
    public class AssetServiceRecordMap : IEntityTypeConfiguration<AssetServiceRecord>
    {
        public void Configure(EntityTypeBuilder<AssetServiceRecord> builder)
        {
            builder.ToTable("AssetServiceRecord");
        }
    }
}
