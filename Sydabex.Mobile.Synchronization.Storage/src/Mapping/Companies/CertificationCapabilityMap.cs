/*
 * Tells EF Core which table holds CertificationCapability entities when this configuration is
 * applied while building the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class CertificationCapabilityMap : IEntityTypeConfiguration<CertificationCapability>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<CertificationCapability> builder)
        {
            // No keys or relationships are configured here, so EF Core conventions decide the key,
            // the columns and any relationships.
            builder.ToTable("CertificationCapability");
        }
    }
}
