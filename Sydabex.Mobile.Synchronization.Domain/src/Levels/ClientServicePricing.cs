/*
 * Links a client to a service pricing record through two required integer ids.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    public class ClientServicePricing : BaseEntity
    {
        #region Model Properties
        public int ServicePricingId { get; set; }
        public int ClientId { get; set; }
        #endregion
    }
}
