/*
 * Maps AssetEmployee to the AssetEmployee table with a key generated on insert. No relationships
 * or column sizes are set here, so EF Core conventions decide them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Mappings.Assets
{
    public class AssetEmployeeMap : IEntityTypeConfiguration<AssetEmployee>
    {
        public void Configure(EntityTypeBuilder<AssetEmployee> builder)
        {
            builder.ToTable("AssetEmployee");

            builder.HasKey(item => item.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();
        }
    }
}
