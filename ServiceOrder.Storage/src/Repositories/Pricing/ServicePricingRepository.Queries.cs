using System.Linq;
using Sydabex.Core.Shared.Filters.Client;
using ServiceOrder.Storage.Repositories.Pricing.Extensions;
using ServiceOrderCommon.Domain.Models.Pricing;

namespace ServiceOrder.Storage.Repositories.Pricing
{
    public partial class ServicePricingRepository
    {
        #region GetPricingListsQueries

        /// <summary>
        /// The provider's default price lists in the filter's currency that are active on the
        /// filter's day and cover the vendor site, newest activation first.
        /// </summary>
        private IQueryable<ServicePricing> GetCompanyActualServicePricingQuery(ServicePricingFilter filter)
        {
            return GetServicePricingQuery(filter)
                .Where(item => item.IsDefault)
                .GetActualServicePricing(filter.Today);
        }

        /// <summary>
        /// The provider's price lists assigned to the client vendor, with the same currency, day and
        /// site rules as the company lookup.
        /// </summary>
        private IQueryable<ServicePricing> GetClientActualServicePricingQuery(ClientServicePricingFilter filter)
        {
            return GetServicePricingQuery(filter)
                .Where(item => item.ClientServicePricings.Any(clientServicePricing => clientServicePricing.ClientId == filter.ClientVendorId))
                .GetActualServicePricing(filter.Today);
        }

        /// <summary>
        /// A null VendorSiteId leaves the site unrestricted; otherwise the list must be for all
        /// sites or name that site.
        /// </summary>
        private IQueryable<ServicePricing> GetServicePricingQuery(ServicePricingFilter filter)
        {
            var query = Source
                .Where(item => item.CompanyId == filter.ProviderCompanyId)
                .Where(item => item.CurrencyId == filter.CurrencyId);

            if (filter.VendorSiteId.HasValue)
            {
                query = query.Where(item => item.IsAllSites ||
                    Context.ServicePricingSites.Any(site => site.ServicePricingId == item.Id && site.SiteId == filter.VendorSiteId.Value));
            }

            return query;
        }

        #endregion
    }
}
