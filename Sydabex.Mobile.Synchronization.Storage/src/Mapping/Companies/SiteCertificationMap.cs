/*
 * Gives EF Core the table name for SiteCertification entities when this configuration is applied
 * to the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class SiteCertificationMap : IEntityTypeConfiguration<SiteCertification>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<SiteCertification> builder)
        {
            // Everything other than the table name, including the primary key, is left to EF Core
            // conventions.
            builder.ToTable("SiteCertification");
        }
    }
}
