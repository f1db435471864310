/*
 * Maps the UncertaintyBudget entity to a table named UncertaintyBudget.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Sites
{
    /// <summary>
    /// Only the table name is set; all other mapping follows conventions.
    /// </summary>
    public class UncertaintyBudgetMap : IEntityTypeConfiguration<UncertaintyBudget>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<UncertaintyBudget> builder)
        {
            //Table name mapping
            builder.ToTable(@"UncertaintyBudget");
        }
    }
}
