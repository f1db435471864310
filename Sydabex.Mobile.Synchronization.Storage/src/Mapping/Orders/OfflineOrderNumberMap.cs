/*
 * Maps the OfflineOrderNumber entity to a table named OfflineOrderNumber.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders
{
    /// <summary>
    /// Only the table name is fixed here, so keys and columns follow Entity Framework Core
    /// conventions.
    /// </summary>
    public class OfflineOrderNumberMap : IEntityTypeConfiguration<OfflineOrderNumber>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<OfflineOrderNumber> builder)
        {
            //Table name mapping
            builder.ToTable(@"OfflineOrderNumber");
        }
    }
}
