/*
 * Maps ToolRangeAttribute to its table and names its primary key explicitly.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class ToolRangeAttributeMap.
    /// </summary>
    public class ToolRangeAttributeMap : IEntityTypeConfiguration<ToolRangeAttribute>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ToolRangeAttribute> builder)
        {
            builder.ToTable("ToolRangeAttribute");
            // EF Core would also pick a property named Id as the key by convention, and the name
            // of the lambda's parameter has no effect.
            builder.HasKey(assetArea => assetArea.Id);
        }
    }
}
