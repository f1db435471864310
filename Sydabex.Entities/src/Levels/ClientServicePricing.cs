/*
 * Links one ServicePricing entry to one client. Each link is given both as a required integer key
 * and as a navigation property.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Levels
{
    public class ClientServicePricing : BaseEntity
    {
        public int ServicePricingId { get; set; }

        public virtual ServicePricing ServicePricing { get; set; }

        public int ClientId { get; set; }

        public virtual Companies.ClientVendor Client { get; set; }
    }
}
