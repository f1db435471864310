/*
 * Configures how EF Core stores Certification entities by naming their table when the model is
 * built.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class CertificationMap : IEntityTypeConfiguration<Certification>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Certification> builder)
        {
            // Everything beyond the table name, including the primary key and the relationships,
            // is left to EF Core conventions.
            builder.ToTable("Certification");
        }
    }
}
