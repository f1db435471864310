/*
 * Maps the SpecificationTolerance entity to a table named SpecificationTolerance.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Standards;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Standards
{
    /// <summary>
    /// Only the table name is configured, so keys and links to specifications follow conventions.
    /// </summary>
    public class SpecificationToleranceMap : IEntityTypeConfiguration<SpecificationTolerance>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<SpecificationTolerance> builder)
        {
            //Table name mapping
            builder.ToTable(@"SpecificationTolerance");
        }
    }
}
