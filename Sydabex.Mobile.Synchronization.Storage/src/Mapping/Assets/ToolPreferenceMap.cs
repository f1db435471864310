/*
 * Maps ToolPreference to its table and links each row to a client vendor through ClientVendorId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Assets
{
    /// <summary>
    /// Class ToolPreferenceMap.
    /// </summary>
    public class ToolPreferenceMap : IEntityTypeConfiguration<ToolPreference>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ToolPreference> builder)
        {
            builder.ToTable("ToolPreference");

            // WithMany() with no argument sets up a one-to-many link without an inverse
            // collection, so the vendor type does not need to expose its preferences. Cascade
            // still deletes them when the vendor is deleted.
            builder
                .HasOne(item => item.ClientVendor)
                .WithMany()
                .HasForeignKey(item => item.ClientVendorId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
