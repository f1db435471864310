using Sydabex.Data.Filters.Prices;
using Sydabex.Data.Views.Levels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Levels.Interfaces
{
    public interface IServicePricingService
    {
        /// <summary>
        /// Gets service pricing info for select by SiteClientServicePricingFilter.
        /// </summary>
        /// <param name="filter">The SiteClientServicePricingFilter.</param>
        Task<List<ServicePricingSelectView>> GetServicePricingSelectViewsAsync(SiteClientServicePricingFilter filter);
    }
}
