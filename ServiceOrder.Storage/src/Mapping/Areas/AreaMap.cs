/*
 * Maps Area to the Area table while leaving four of its properties out of the schema.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Areas;

namespace ServiceOrder.Storage.Mapping.Areas
{
    internal class AreaMap : IEntityTypeConfiguration<Area>
    {
        #region IEntityTypeConfiguration<Area> Members

        public void Configure(EntityTypeBuilder<Area> builder)
        {
            // These four properties have no columns. ParentAreaId and the timestamps therefore
            // always come back with their default values after a load and are never saved.
            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.ParentAreaId).Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc);
            builder.ToTable("Area");
        }

        #endregion
    }
}
