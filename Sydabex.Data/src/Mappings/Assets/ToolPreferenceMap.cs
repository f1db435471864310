/*
 * Maps ToolPreference to its table with a generated Id. Each preference belongs to a ClientVendor,
 * and deleting that client vendor removes its preferences.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Assets
{
    public class ToolPreferenceMap : IEntityTypeConfiguration<ToolPreference>
    {
        public void Configure(EntityTypeBuilder<ToolPreference> builder)
        {
            builder.ToTable("ToolPreference");

            builder.HasKey(tool => tool.Id);
            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();

            builder.HasOne(item => item.ClientVendor)
               .WithMany(item => item.ToolPreferences)
               .HasForeignKey(item => item.ClientVendorId)
               .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
