/*
 * Maps AssetVendor to the AssetVendor table, leaving its creation timestamp unmapped.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Assets;

namespace ServiceOrder.Storage.Mapping.Assets
{
    public class AssetVendorMap : IEntityTypeConfiguration<AssetVendor>
    {

        #region IEntityTypeConfiguration<AssetVendor> Members

        public void Configure(EntityTypeBuilder<AssetVendor> builder)
        {
            builder.ToTable("AssetVendor");

            // CreatedOnUtc is never saved and comes back as its default value after a load.
            builder.Ignore(item => item.CreatedOnUtc);
        }

        #endregion
    }
}
