using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Commons
{
    /// <summary>
    /// Class CategoryMap.
    /// </summary>
    public class CategoryMap : IEntityTypeConfiguration<Category>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Category> builder)
        {
            // Only the table name is fixed. Key and column shapes for Category come from
            // conventions, so renaming the table separates the mapping from existing local data.
            builder.ToTable("Category");
        }
    }
}
