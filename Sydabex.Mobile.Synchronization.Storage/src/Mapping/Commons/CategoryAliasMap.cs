using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Commons
{
    /// <summary>
    /// Class CategoryAliasMap.
    /// </summary>
    public class CategoryAliasMap : IEntityTypeConfiguration<CategoryAlias>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<CategoryAlias> builder)
        {
            // Maps CategoryAlias to its own table by name. Keys and columns follow Entity
            // Framework Core conventions, so changing the string changes the table the stored data
            // lives in.
            builder.ToTable("CategoryAlias");
        }
    }
}
