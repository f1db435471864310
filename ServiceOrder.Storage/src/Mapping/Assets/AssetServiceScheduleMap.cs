/*
 * Maps AssetServiceSchedule to its table with conventions, apart from one excluded in-memory flag.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Assets;

namespace ServiceOrder.Storage.Mapping.Assets
{
    public class AssetServiceScheduleMap : IEntityTypeConfiguration<AssetServiceSchedule>
    {

        #region IEntityTypeConfiguration<AssetServiceSchedule> Members

        public void Configure(EntityTypeBuilder<AssetServiceSchedule> builder)
        {
            // IsLocallyAdded has no column, so it is always false or default after a load.
            builder.Ignore(item => item.IsLocallyAdded);
            builder.ToTable("AssetServiceSchedule");
        }
        #endregion
    }
}
