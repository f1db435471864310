using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class ToolErrorCorrectionMap.
    /// </summary>
    public class ToolErrorCorrectionMap : IEntityTypeConfiguration<ToolErrorCorrection>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ToolErrorCorrection> builder)
        {
            // ToolErrorCorrection is mapped only by table name. Key, columns and relationships
            // come from conventions, so the name must match the stored table.
            builder.ToTable("ToolErrorCorrection");
        }
    }
}
