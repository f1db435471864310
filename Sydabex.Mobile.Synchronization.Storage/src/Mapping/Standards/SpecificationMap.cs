/*
 * Maps the Specification entity to a table named Specification.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Standards;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Standards
{
    /// <summary>
    /// The table name is fixed explicitly; all other mapping follows conventions.
    /// </summary>
    public class SpecificationMap : IEntityTypeConfiguration<Specification>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Specification> builder)
        {
            //Table name mapping
            builder.ToTable(@"Specification");
        }
    }
}
