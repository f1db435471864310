/*
 * Tells EF Core which table stores ServiceOrderWorkStatus entities when this configuration is
 * applied.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class ServiceOrderWorkStatusMap : IEntityTypeConfiguration<ServiceOrderWorkStatus>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceOrderWorkStatus> builder)
        {
            // The key, the columns and the relationships come from EF Core conventions because
            // none are declared here.
            builder.ToTable("ServiceOrderWorkStatus");
        }
    }
}
