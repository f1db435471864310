/*
 * Ties a ServicePricing to a Site by their ids and navigations, with UTC creation and update
 * times.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Sites;

namespace Sydabex.Entities.Price
{
    /// <summary>
    /// Create a pricing per site. Pricing includes next links
    /// </summary>
    public class ServicePricingSite : BaseEntity
    {
        public int ServicePricingId { get; set; }
        public ServicePricing ServicePricing { get; set; }

        public int SiteId { get; set; }
        public Site Site { get; set; }



        
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }


        /// <summary>
        /// Sets only the two ids; the navigations stay null and both timestamps stay
        /// default(DateTime), which is DateTime.MinValue, until someone assigns them.
        /// </summary>
        public static ServicePricingSite Create(int servicePricingId, int siteId)
        {
            return new ServicePricingSite()
            {
                ServicePricingId = servicePricingId,
                SiteId = siteId
            };
        }
    }
}
