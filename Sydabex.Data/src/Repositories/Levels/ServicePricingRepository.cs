/*
 * Finds which price list applies, either the one already used on a service order's items, or the
 * current list for a client vendor or for the provider company. The id lookups chain shared
 * queries. A base query filters by provider, currency and optionally vendor site. Then a
 * client-assignment or default-list filter is applied, and finally the active-on-date filter and
 * ordering, so the first row is the newest active list.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Filters.Client;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Levels;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Price;

namespace Sydabex.Data.Repositories.Levels
{
    public partial class ServicePricingRepository : Repository<ServicePricing>, IServicePricingRepository
    {
        private readonly IUnitOfWork _uow;

        public ServicePricingRepository(IUnitOfWork uow, DatabaseContext context)
            : base(context)
        {
            _uow = uow;
        }

        public Task<int?> GetOrderItemServicePricingIdAsync(int serviceOrderId)
        {
            // Takes the pricing of the lowest-numbered item that has one. Returns null when no
            // item of the order carries a pricing.
            return _uow.ServiceOrderItemRepository.Source
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Where(item => item.ServicePricingId != null)
                .OrderBy(item => item.OrderItemNumber)
                .Select(item => item.ServicePricingId)
                .FirstOrDefaultAsync();
        }

        public async Task<int?> GetClientActualServicePricingIdAsync(ClientServicePricingFilter filter)
        {
            var query = GetClientActualServicePricingQuery(filter);
            // Projecting to the id alone avoids loading the entity. The result is null when
            // nothing matches, for example when no assigned list is active that day.
            var servicePricing = await query.Select(item => new { item.Id }).FirstOrDefaultAsync();
            return servicePricing?.Id;
        }

        public async Task<int?> GetCompanyActualServicePricingIdAsync(ServicePricingFilter filter)
        {
            var query = GetCompanyActualServicePricingQuery(filter);
            // Null when the provider has no default list in that currency and site active on the
            // filter's day.
            var servicePricing = await query.Select(item => new { item.Id }).FirstOrDefaultAsync();
            return servicePricing?.Id;
        }

        /// <summary>
        /// The provider's default price lists that are active on the filter's day.
        /// </summary>
        private IQueryable<ServicePricing> GetCompanyActualServicePricingQuery(ServicePricingFilter filter)
        {
            return GetActualServicePricingQuery(GetServicePricingQuery(filter).Where(item => item.IsDefault), filter);
        }

        /// <summary>
        /// The provider's price lists assigned to the client vendor that are active on the filter's day.
        /// </summary>
        private IQueryable<ServicePricing> GetClientActualServicePricingQuery(ClientServicePricingFilter filter)
        {
            // The filter's ClientVendorId is compared with ClientId on the list's client
            // assignments. Unlike the company lookup, the list need not be a default one.
            return GetActualServicePricingQuery(GetServicePricingQuery(filter)
                .Where(item => item.ClientServicePricings.Any(clientServicePricing => clientServicePricing.ClientId == filter.ClientVendorId)), filter);
        }

        /// <summary>
        /// The provider's lists in the filter's currency; with a vendor site, only lists for all
        /// sites or for that site.
        /// </summary>
        private IQueryable<ServicePricing> GetServicePricingQuery(ServicePricingFilter filter)
        {
            var query = Source
                .Where(item => item.CompanyId == filter.ProviderCompanyId)
                .Where(item => item.CurrencyId == filter.CurrencyId);

            // Without a vendor site, every list of the provider and currency qualifies, including
            // site-restricted ones.
            if (filter.VendorSiteId.HasValue)
            {
                // A list not marked for all sites qualifies only if a ServicePricingSite row links
                // it to the requested site.
                query = query.Where(item => item.IsAllSites ||
                    _context.Set<ServicePricingSite>().Any(site => site.ServicePricingId == item.Id && site.SiteId == filter.VendorSiteId.Value));
            }

            return query;
        }

        /// <summary>
        /// Not deleted and active on the filter's day (both dates inclusive), newest activation first.
        /// </summary>
        private static IQueryable<ServicePricing> GetActualServicePricingQuery(IQueryable<ServicePricing> query, ServicePricingFilter filter)
        {
            // Only date parts are compared, so both boundary days count in full. A list expiring
            // on day 10 still matches at any hour of day 10. Equal activation times fall back to
            // the higher Id, so the first row is deterministic.
            return query
                .Where(item => !item.IsDeleted)
                .Where(item => item.ActivationDate.Date <= filter.Today.Date)
                .Where(item => item.ExpirationDate.Date >= filter.Today.Date)
                .OrderByDescending(item => item.ActivationDate)
                .ThenByDescending(item => item.Id);
        }
    }
}
