using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Commons
{
    /// <summary>
    /// Class ToolTypeMap.
    /// </summary>
    public class ToolTypeMap : IEntityTypeConfiguration<ToolType>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ToolType> builder)
        {
            // ToolType is mapped only by table name. The Tool relationship that uses it is
            // configured in ToolMap, where deleting a ToolType cascades to its tools.
            builder.ToTable("ToolType");
        }
    }
}
