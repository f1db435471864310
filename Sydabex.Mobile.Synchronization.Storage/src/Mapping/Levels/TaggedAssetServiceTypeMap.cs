using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    /// <summary>
    /// Maps TaggedAssetServiceType to its own table; the rest follows EF Core conventions.
    /// </summary>
    public class TaggedAssetServiceTypeMap : IEntityTypeConfiguration<TaggedAssetServiceType>
    {
        public void Configure(EntityTypeBuilder<TaggedAssetServiceType> builder)
        {
            builder.ToTable("TaggedAssetServiceType");
        }
    }
}
