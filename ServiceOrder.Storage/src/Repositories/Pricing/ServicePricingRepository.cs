/*
 * Answers pricing lookups against the order database. Two methods return the Id of the first row
 * of a company or client pricing query. A third checks whether one given pricing is currently in
 * force. Results come back as nullable Ids or a bool rather than loaded entities.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Filters.Client;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrder.Storage.Repositories.Pricing.Extensions;
using ServiceOrder.Storage.Persistence.Contexts;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ServiceOrderCommon.Domain.Models.Pricing;
using ServiceOrderCommon.Storage.Repositories.Pracing.Interfaces;

namespace ServiceOrder.Storage.Repositories.Pricing
{
    public partial class ServicePricingRepository : BaseOrderRepository<ServicePricing>, IServicePricingRepository
    {

        #region Constructor

        public ServicePricingRepository(OrderDbContext context)
            : base(context)
        {
        }

        #endregion

        #region Methods

        #region GetPricingListsIds

        public async Task<int?> GetCompanyActualServicePricingIdAsync(ServicePricingFilter filter)
        {
            // Projecting to an anonymous type holding only Id means the whole entity is not
            // materialized. FirstOrDefaultAsync takes the first row the query yields.
            var servicePricing = await GetCompanyActualServicePricingQuery(filter).Select(item => new
            {
                Id = item.Id
            }).FirstOrDefaultAsync();

            // Null when no pricing matches, which is why the return type is int?.
            return servicePricing?.Id;
        }

        public async Task<int?> GetClientActualServicePricingIdAsync(ClientServicePricingFilter filter)
        {
            var servicePricing = await GetClientActualServicePricingQuery(filter).Select(item => new
            {
                Id = item.Id
            }).FirstOrDefaultAsync();
            
            // Follows the same null-on-no-match rule as the company lookup.
            return servicePricing?.Id;
        }

        #endregion

        public Task<bool> IsServicePricingActualAsync(int servicePricingId, DateTime today)
        {
            // Filtering by Id before applying the actual-pricing rules makes the result false both
            // for an unknown Id and for one that is deleted or outside its date window on today.
            // The ordering added by GetActualServicePricing does not change what AnyAsync returns.
            return Source.Where(item => item.Id == servicePricingId)
                .GetActualServicePricing(today)
                .AnyAsync();
        }

        #endregion

    }
}
