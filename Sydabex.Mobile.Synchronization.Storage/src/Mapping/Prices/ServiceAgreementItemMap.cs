/*
 * Maps the ServiceAgreementItem entity to a table named ServiceAgreementItem.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Price;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Prices
{
    /// <summary>
    /// The table name is fixed explicitly, so renaming the class or its set does not move its data.
    /// </summary>
    public class ServiceAgreementItemMap : IEntityTypeConfiguration<ServiceAgreementItem>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceAgreementItem> builder)
        {
            //Table name mapping
            builder.ToTable(@"ServiceAgreementItem");
        }
    }
}
