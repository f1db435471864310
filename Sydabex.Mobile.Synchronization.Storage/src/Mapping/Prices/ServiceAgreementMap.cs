/*
 * Maps the ServiceAgreement entity to a table named ServiceAgreement.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Price;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Prices
{
    /// <summary>
    /// Only the table name is set; keys and relations come from Entity Framework Core conventions.
    /// </summary>
    public class ServiceAgreementMap : IEntityTypeConfiguration<ServiceAgreement>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceAgreement> builder)
        {
            //Table name mapping
            builder.ToTable(@"ServiceAgreement");
        }
    }
}
