/*
 * Maps Technique entities to their table for EF Core while the model is being built.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class TechniqueMap : IEntityTypeConfiguration<Technique>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Technique> builder)
        {
            // This is the only setting, so the remaining mapping follows EF Core conventions.
            builder.ToTable("Technique");
        }
    }
}
