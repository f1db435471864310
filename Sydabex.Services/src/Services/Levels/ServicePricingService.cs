using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Filters.Prices;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Levels;
using Sydabex.Services.Services.Levels.Interfaces;

namespace Sydabex.Services.Services.Levels
{
    /// <summary>
    /// Lists the provider's pricings in force for a client, to choose one for an order item.
    /// </summary>
    internal sealed class ServicePricingService : IServicePricingService
    {
        private readonly IUnitOfWork _uow;

        public ServicePricingService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        /// <summary>
        /// Pricings of the provider in the filter's currency, valid on the filter's day and given to
        /// the client vendor; with a site, only those for all sites or for that site.
        /// </summary>
        public Task<List<ServicePricingSelectView>> GetServicePricingSelectViewsAsync(SiteClientServicePricingFilter filter)
        {
            var query = _uow.ServicePricingRepository.Source
                .Where(item => !item.IsDeleted)
                .Where(item => item.CompanyId == filter.ProviderCompanyId && item.CurrencyId == filter.CurrencyId)
                .Where(item => item.ActivationDate <= filter.Today && item.ExpirationDate >= filter.Today)
                .Where(item => item.ClientServicePricings.Any(client => client.ClientId == filter.ClientVendorId));

            if (filter.SiteId.HasValue)
            {
                var pricingSites = _uow.ServicePricingSiteRepository.Source;
                query = query.Where(item => item.IsAllSites || pricingSites.Any(site => site.ServicePricingId == item.Id && site.SiteId == filter.SiteId.Value));
            }

            return query
                .OrderBy(item => item.PricingName)
                .Select(item => new ServicePricingSelectView
                {
                    ServicePricingId = item.Id,
                    ActivationDate = item.ActivationDate,
                    ExpirationDate = item.ExpirationDate,
                    PricingName = item.PricingName
                })
                .ToListAsync();
        }
    }
}
