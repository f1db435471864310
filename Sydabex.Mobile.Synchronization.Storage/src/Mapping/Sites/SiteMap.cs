/*
 * Maps Site to its table and links each site to a billing address and a shipping address by
 * foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Sites
{
    public class SiteMap : IEntityTypeConfiguration<Site>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Site> builder)
        {
            //Table name mapping
            builder.ToTable(@"Site");
            // WithMany() has no inverse collection, so one address may serve many sites; deleting
            // it nulls BillingAddressId and keeps the site.
            builder.HasOne(s => s.BillingAddress).WithMany().HasForeignKey(s => s.BillingAddressId).OnDelete(DeleteBehavior.SetNull);
            // The shipping link follows the same rule: deleting the address sets ShippingAddressId
            // to null.
            builder.HasOne(s => s.ShippingAddress).WithMany().HasForeignKey(s => s.ShippingAddressId).OnDelete(DeleteBehavior.SetNull);
        }
    }
}
