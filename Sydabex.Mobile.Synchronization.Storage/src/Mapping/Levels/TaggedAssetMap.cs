using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    /// <summary>
    /// Maps TaggedAsset to its own table; the rest follows EF Core conventions.
    /// </summary>
    public class TaggedAssetMap : IEntityTypeConfiguration<TaggedAsset>
    {
        public void Configure(EntityTypeBuilder<TaggedAsset> builder)
        {
            builder.ToTable("TaggedAsset");
        }
    }
}
