/*
 * Gives EF Core the table name for Classification entities when this configuration is applied to
 * the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class ClassificationMap : IEntityTypeConfiguration<Classification>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Classification> builder)
        {
            // The key, the columns and the relationships are not configured here and come from EF
            // Core conventions.
            builder.ToTable("Classification");
        }
    }
}
