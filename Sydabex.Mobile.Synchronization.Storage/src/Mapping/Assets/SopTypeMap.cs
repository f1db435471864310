using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class SopTypeMap.
    /// </summary>
    public class SopTypeMap : IEntityTypeConfiguration<SopType>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<SopType> builder)
        {
            // SopType gets an explicit table name only. Everything else follows conventions, so
            // renaming it changes the table the data is read from.
            builder.ToTable("SopType");
        }
    }
}
